using UnityEngine;

/// <summary>
/// Inspector entry of TimeModeGameOverScreenManager._GUITEXTCONTROLLER. The screen holds the array
/// but reads no member of it.
/// </summary>
[System.Serializable]
public class GUITEXTCONTROLLER
{
}
