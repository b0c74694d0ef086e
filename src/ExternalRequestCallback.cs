using UnityEngine;

/// <summary>
/// The native side's answer to a request: the request's type and data, and result "true" or "false".
/// </summary>
public delegate void ExternalRequestCallback(eEXTERNAL_REQ_TYPE reqType, string strData, string result);
