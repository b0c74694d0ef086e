using UnityEngine;

/// <summary>
/// The bridge to the device's native services (ads, analytics, achievements, store, quit). It
/// needs no scene object: Instance is made on first use.
/// </summary>
public class ExternalInterfaceHandler
{
	private static ExternalInterfaceHandler sInstance;

	public static ExternalInterfaceHandler Instance
	{
		get
		{
			if(sInstance == null)
			{
				sInstance = new ExternalInterfaceHandler();
			}
			return sInstance;
		}
	}

	/// <summary>
	/// Hands the request to the native side. When the native side answers ("true" or "false") and a
	/// callback was given, the callback gets the request's type and data and the answer.
	/// </summary>
	public void SendRequest(eEXTERNAL_REQ_TYPE reqType, string strData, ExternalRequestCallback callback)
	{
		string result = Native.NativeServices.Request(reqType.ToString(), strData);
		if(result != null && callback != null)
		{
			callback(reqType, strData, result);
		}
	}
}
