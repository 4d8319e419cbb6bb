// Stands in for the native ads, leaderboard/achievements, in-app store and pop-up platform behind ExternalInterfaceHandler.
using System;
using System.Collections.Generic;

/// <summary>
/// Records every request as a line ("Show_Banner_Bottom_Ads", "Send_Score 1200",
/// "InAppConsumable 2 unpaid") and hands it to onRequest when the host has set it.
/// The store answers unpaid unless a test sets storePaid.
/// </summary>
public static class NativePlatform
{
	public const string PAID = "paid";
	public const string UNPAID = "unpaid";

	public static List<string> requests = new List<string>();
	public static Action<string> onRequest;
	public static bool storePaid;

	public static void Request(string type, string id)
	{
		Record(id == "" ? type : type + " " + id);
	}

	public static string Buy(string type, string id)
	{
		string status = storePaid ? PAID : UNPAID;
		Record(type + " " + id + " " + status);
		return status;
	}

	static void Record(string line)
	{
		requests.Add(line);
		if(onRequest != null)
			onRequest(line);
	}
}
