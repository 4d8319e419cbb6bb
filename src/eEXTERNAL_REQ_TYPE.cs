using UnityEngine;

/// <summary>
/// Requests ExternalInterfaceHandler passes to the native platform: leaderboard and achievements,
/// in-app purchases, banner and full-screen ads, and the native pop-up.
/// </summary>
public enum eEXTERNAL_REQ_TYPE
{
	Send_Score,
	Send_Achievement,
	Show_Score,
	Show_Achievement,
	InAppConsumable,
	InAppNonConsumable,
	Show_Banner_Top_Ads,
	Show_Banner_Bottom_Ads,
	Hide_Banner_Ads,
	Show_FullScreen_Ads,
	ShowPopup
}
