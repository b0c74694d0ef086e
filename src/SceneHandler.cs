/*
 * Waits three seconds, asks the external interface to show a full-screen ad, and then loads the
 * Cricket scene asynchronously.
 */
using UnityEngine;
using System.Collections;



public class SceneHandler : MonoBehaviour
{
	void Start()
	{
		StartCoroutine(LoadGamePlayScene());
	}

	IEnumerator LoadGamePlayScene()
	{
		float DelayTime = 0.2f;
		DelayTime = 3.0f;

		yield return new WaitForSeconds(DelayTime);
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, string.Empty, null);
		Application.LoadLevelAsync("Cricket");
	}
}
