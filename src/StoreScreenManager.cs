/*
 * Store screen with three tabs that share one child screen manager. Start registers the tab
 * buttons, instantiates the sub-screen prefab under this object and opens the coins tab. Each tab
 * handler highlights its own button and loads its sub-screen, and the back button returns to the
 * main screen and closes the child.
 */
using UnityEngine;

public class StoreScreenManager : GUIItemsManager {
	public GameObject _SubScreenManager;
	GameObject mgStoreSubScreen;
	ScreenManager mgStoreSubScreenManager;
	int miNoOfTabs = 3;
	void Start ()
	{
		Init();
		// Registration order fixes the tab indices used by setTabsActive: coins is 0, bats is 1
		// and character is 2.
		setAsTabButton("CoinsTab");
		setAsTabButton("BatsTab");
		setAsTabButton("CharacterTab");
		mgStoreSubScreen = Instantiate(_SubScreenManager) as GameObject;
		mgStoreSubScreen.transform.parent = transform;
		mgStoreSubScreenManager = mgStoreSubScreen.GetComponent<ScreenManager>();
		ActivateCoinsTab();
	}
	public override void OnSelectedEvent(GUIItem item)
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
		{
			if(item.name == "CoinsTab")
			{
				ActivateCoinsTab();
			}else if(item.name == "BatsTab")
			{
				ActivateBatsTab();
			}else if(item.name == "CharacterTab")
			{
				ActivateCharacterTab();
			}else if(item.name == "BackButtonFromStoreScreen")
			{
				BackButtonIndex();
			}
		}
	}
	
	void BackButtonIndex()
	{
		_screenManager.LoadScreen("MainScreen");
		mgStoreSubScreenManager.closeScreenManager();
	}
	
	void setTabsActive(int index)
	{
		// miNoOfTabs must match the three registered tabs; for index 1 the loop turns tabs 0 and 2
		// off and tab 1 on.
		for(int i = 0; i< miNoOfTabs;i++)
		{
			if(i == index)
			{
				setTabButtonActive(i,true);
			}else
			{
				setTabButtonActive(i,false);
			}
		}
	}
	void ActivateCoinsTab(){
		setTabsActive(0);
		mgStoreSubScreenManager.LoadScreen("CoinSubScreen");
	}
	
	void ActivateBatsTab(){
		setTabsActive(1);
		mgStoreSubScreenManager.LoadScreen("BatsSubScreen");
	}
	void ActivateCharacterTab(){
		setTabsActive(2);
		mgStoreSubScreenManager.LoadScreen("PlayerSubScreen");
	}
}
