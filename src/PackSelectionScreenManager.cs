/*
 * Runs a scrolling pack screen of ten level buttons: pressing a button or its icon looks up that
 * level's overall index in the TextSelectionHandler on this object, stores it in
 * GUIHandler.LevelIndexStatus and opens the level-loading screen.
 */
using UnityEngine;

public class PackSelectionScreenManager : ScrollAndPaging
{
	
	public GameObject LevelLoadingSubScreenManager;
	public GameObject LevelSelectionScreenObject;
	
	
	private GUIHandler _sGUIHandler;
		
	void Start ()
	{
		InitScroll();
		_sGUIHandler = GameManager.instance._sGUIHandler;
		_sGUIHandler.PackSelectionScreen = gameObject;
		// Stays disabled until the entry animation ends; then it is enabled and main-screen input,
		// turned off by LevelSelScreenManager, comes back.
		enabled = false;
	}
	
	public override void OnSelectedEvent (GUIItem item)
	{	
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
		{
			if(item.name == "Level1Button" || item.name == "Level1Icon")
				createLevelLoadingScreen(0);
			else if(item.name == "Level2Button" || item.name == "Level2Icon")
				createLevelLoadingScreen(1);
			else if(item.name == "Level3Button" || item.name == "Level3Icon")
				createLevelLoadingScreen(2);
			else if(item.name == "Level4Button" || item.name == "Level4Icon")
				createLevelLoadingScreen(3);
			else if(item.name == "Level5Button" || item.name == "Level5Icon")
				createLevelLoadingScreen(4);
			else if(item.name == "Level6Button" || item.name == "Level6Icon")
				createLevelLoadingScreen(5);
			else if(item.name == "Level7Button" || item.name == "Level7Icon")
				createLevelLoadingScreen(6);
			else if(item.name == "Level8Button" || item.name == "Level8Icon")
				createLevelLoadingScreen(7);
			else if(item.name == "Level9Button" || item.name == "Level9Icon")
				createLevelLoadingScreen(8);
			else if(item.name == "Level10Button" || item.name == "Level10Icon")
				createLevelLoadingScreen(9);
			
		}
	}
	public override void OnEntryAnimationCompleted ()
	{
		enabled = true;
		_sGUIHandler._MainScreenManager.EnableInput();
	}
	
	/// <summary>
	/// LevelIndex is a 0-based slot in _currentLevelDetails, so each button shown needs a matching
	/// entry there. LevelIndexStatus is set before createLevelLoadingScreen runs.
	/// </summary>
	private void createLevelLoadingScreen(int LevelIndex)
	{
		_sGUIHandler.LevelIndexStatus = transform.GetComponent<TextSelectionHandler>()._currentLevelDetails[LevelIndex].LevelIndex;
		
		_sGUIHandler.createLevelLoadingScreen();
		Instantiate(LevelLoadingSubScreenManager);
	}
}
