/*
 * Time attack screen that spawns a sub-screen prefab on Start and, on the back button, loads the
 * main screen and closes that sub-screen's ScreenManager.
 */
using UnityEngine;

public class TimeAttackScreenManager : GUIItemsManager {
	public GameObject subScreenManager;
	GameObject InstantiatedSubScreen;
	void Start(){
	Init();
	InstantiatedSubScreen = Instantiate(subScreenManager) as GameObject;
	}

	public override void OnSelectedEvent(GUIItem item)
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
		{
			if(item.name == "BackButton")
			{
				_screenManager.LoadScreen("MainScreen");
				InstantiatedSubScreen.GetComponent<ScreenManager>().closeScreenManager();
			}
		}
	}
}
