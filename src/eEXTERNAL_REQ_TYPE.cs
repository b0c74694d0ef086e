using UnityEngine;

/// <summary>
/// Requests that ExternalInterfaceHandler hands to the device's native services.
/// </summary>
public enum eEXTERNAL_REQ_TYPE
{
	Show_Banner_Top_Ads,
	Show_Banner_Bottom_Ads,
	Hide_Banner_Ads,
	Show_FullScreen_Ads,
	GoogleAnalyticsScreen,
	GoogleAnalyticsEvent,
	InAppConsumable,
	InAppNonConsumable,
	Show_Achievement,
	Send_Achievement,
	ApplicationQuit,
	Rate_App
}
