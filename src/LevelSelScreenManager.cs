/*
 * Runs the level-selection screen: Start registers three pack tabs, hands this object to the
 * shared GUIHandler, creates a sub-screen holder and opens pack 1 for the current country. A tab
 * press marks that tab active and checks the pack's lock state in GUIHandler._PackDetails, then
 * loads either the pack's level sub-screen or the locked-pack screen into the holder. SceneIndex
 * and InstantiatedSubScreen are shared by these steps, so the holder must exist before any tab
 * opens.
 */
using UnityEngine;

public class LevelSelScreenManager : GUIItemsManager
{
	public GameObject CountryIndexSubScreens;
	private GameObject InstantiatedSubScreen;
	private GameObject InstantiatedScroller;
	
	private GameManager _sGameManager;
	private GUIHandler sGUIHandler;
	
	/// <summary>
	/// Scene number 1 to 3 for the country; it becomes part of the sub-screen name built in
	/// CreateLevelsForPack.
	/// </summary>
	private int SceneIndex = 1;
	
	void Start ()
	{
		Init();
		
		setAsTabButton("Pack1Tab");
		setAsTabButton("Pack2Tab");
		setAsTabButton("Pack3Tab");
		
		_sGameManager = GameManager.instance;
		sGUIHandler = _sGameManager._sGUIHandler;
		
		sGUIHandler.createBGState("open");		
		sGUIHandler.LevelSelectionScreen = gameObject;
		
		sGUIHandler.AssignPrefsValue();
		sGUIHandler.CheckPrevPackStars();
		sGUIHandler.checkForPackStatus();
		
		
		// Created before the country switch, because each SetScene*Levels opens pack 1 and loads a
		// screen into this holder.
		InstantiatedSubScreen = (GameObject)Instantiate(CountryIndexSubScreens);
		// A country outside these three cases leaves SceneIndex at 1 and opens no tab.
		switch(_sGameManager._eCOUNTRY)
		{
			case(COUNTRY.SA):
				SetScene1Levels();
			break;
			case(COUNTRY.WI):
				SetScene2Levels();
			break;
			case(COUNTRY.IND):
				SetScene3Levels();
			break;
		}
		
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty, null);
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen, "Level Selection Screen", null);
	}
	public override void OnSelectedEvent (GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
		{
			
			if(item.name == "Pack1Tab")
				SetPack1Tab();
			else if(item.name == "Pack2Tab")
				SetPack2Tab();
			else if(item.name == "Pack3Tab")
				SetPack3Tab();
			else if(item.name == "BackButtonFromLevLod")
				BackFromLevLoading();
		}
	}
	private void BackFromLevLoading()
	{
		_screenManager.LoadScreen("MainScreen");
		InstantiatedSubScreen.GetComponent<ScreenManager>().closeScreenManager();
	}
	public void SetPack1Tab()
	{
		setTabButtonForPackTabs(0);
		CheckForCondition(1);
	}
	public void SetPack2Tab()
	{
		setTabButtonForPackTabs(1);
		CheckForCondition(2);
	}
	public void SetPack3Tab()
	{
		setTabButtonForPackTabs(2);
		CheckForCondition(3);
	}
	
	/// <summary>
	/// Maps country and pack 1..3 to an overall index 0..8 into _PackDetails: country offset 0, 3
	/// or 6 plus packIndex minus 1. Example: COUNTRY.WI with pack 2 checks index 4. A locked pack
	/// passes that overall index on, while an open one passes only the 1-based pack number.
	/// </summary>
	private void CheckForCondition(int packIndex)
	{
		switch(_sGameManager._eCOUNTRY)
		{
			case(COUNTRY.SA):
				switch(packIndex)
				{
					case 1:
						if(CheckLockCondition(0))
							CreateLevelsForPack(packIndex);
						else
							CreateLockedScreen(0);
					break;
					case 2:
						if(CheckLockCondition(1))
							CreateLevelsForPack(packIndex);
						else
							CreateLockedScreen(1);
					break;
					case 3:
						if(CheckLockCondition(2))
							CreateLevelsForPack(packIndex);
						else
							CreateLockedScreen(2);
					break;
				}
			break;
			case(COUNTRY.WI):
				switch(packIndex)
				{
					case 1:
						if(CheckLockCondition(3))
							CreateLevelsForPack(packIndex);
						else
							CreateLockedScreen(3);
					break;
					case 2:
						if(CheckLockCondition(4))
							CreateLevelsForPack(packIndex);
						else
							CreateLockedScreen(4);
					break;
					case 3:
						if(CheckLockCondition(5))
							CreateLevelsForPack(packIndex);
						else
							CreateLockedScreen(5);
					break;
				}
			break;
			case(COUNTRY.IND):
				switch(packIndex)
				{
					case 1:
						if(CheckLockCondition(6))
							CreateLevelsForPack(packIndex);
						else
							CreateLockedScreen(6);
					break;
					case 2:
						if(CheckLockCondition(7))
							CreateLevelsForPack(packIndex);
						else
							CreateLockedScreen(7);
					break;
					case 3:
						if(CheckLockCondition(8))
							CreateLevelsForPack(packIndex);
						else
							CreateLockedScreen(8);
					break;
				}
			break;
		}
	}
	/// <summary>
	/// A pack counts as open when its state is Unlocked or Bought; every other state counts as
	/// locked.
	/// </summary>
	private bool CheckLockCondition(int OverAllPackIndex)
	{
		if(sGUIHandler._PackDetails[OverAllPackIndex]._PackLockState == ePackLockState.Unlocked ||
			sGUIHandler._PackDetails[OverAllPackIndex]._PackLockState == ePackLockState.Bought)
			return true;
		return false;
	}
	/// <summary>
	/// Main-screen input is turned off here; PackLockedScreenManager and PackSelectionScreenManager
	/// turn it back on when their entry animation ends. Example: SceneIndex 2 and pack 3 load
	/// Scene2Pack3SubScreen.
	/// </summary>
	private void CreateLevelsForPack(int packIndex)
	{		
		sGUIHandler._MainScreenManager.DisableInput();
		InstantiatedSubScreen.GetComponent<ScreenManager>().LoadScreen("Scene" + SceneIndex + "Pack" + packIndex + "SubScreen");
	}
	private void CreateLockedScreen(int packIndex)
	{
		sGUIHandler._MainScreenManager.DisableInput();
		// Stored so PackLockedScreenManager can read the overall index 0..8 for its texts and
		// purchase.
		sGUIHandler._LoadedPackForLockingState = packIndex;
		InstantiatedSubScreen.GetComponent<ScreenManager>().LoadScreen("PackLockedScreen");
	}
	
	#region Set Scene Levels
	private void SetScene1Levels()
	{
		SceneIndex = 1;
		SetPack1Tab();
	}
	private void SetScene2Levels()
	{
		SceneIndex = 2;
		SetPack1Tab();		
	}
	private void SetScene3Levels()
	{
		SceneIndex = 3;
		SetPack1Tab();		
	}
	
	#endregion
	/// <summary>
	/// Only the tab at index gets the active look; the loop covers exactly the three tabs
	/// registered in Start.
	/// </summary>
	private void setTabButtonForPackTabs(int index)
	{
		for(int i = 0; i < 3; i++)
		{
			if(i == index)
				setTabButtonActive(i,true);
			else
				setTabButtonActive(i,false);
		}
	}
	/// <summary>
	/// Closes the sub-screen holder and re-enables this screen manager's input before loading the
	/// gameplay screen.
	/// </summary>
	public void gotoGamePlay()
	{
		InstantiatedSubScreen.GetComponent<ScreenManager>().closeScreenManager();
		_screenManager.EnableInput();
		_screenManager.LoadScreen("LevelLoadedScreen");
	}
	public override void OnBackButton ()
	{
		BackFromLevLoading();
	}
	
}
