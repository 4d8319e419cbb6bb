using UnityEngine;

/// <summary>
/// Hands requests to the native platform. The callback runs only when the platform reports a
/// purchase as paid, since the purchase callbacks grant without looking at the status.
/// </summary>
public class ExternalInterfaceHandler
{
	public delegate void RequestCallBack(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus);

	public static readonly ExternalInterfaceHandler Instance = new ExternalInterfaceHandler();

	public void SendRequest(eEXTERNAL_REQ_TYPE reqType, string id, RequestCallBack callBack)
	{
		if(reqType == eEXTERNAL_REQ_TYPE.InAppConsumable || reqType == eEXTERNAL_REQ_TYPE.InAppNonConsumable)
		{
			string status = NativePlatform.Buy(reqType.ToString(), id);
			if(status == NativePlatform.PAID && callBack != null)
				callBack(reqType, id, status);
		}
		else
			NativePlatform.Request(reqType.ToString(), id);
	}
}
