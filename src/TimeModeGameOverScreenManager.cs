/*
 * Game over screen of time mode, which also drives the buy-more-time popup. Menu reloads the
 * Cricket level, Retry resets time-mode play and reloads the HUD, and Get More Time blocks input
 * and spawns the popup prefab. The pack buttons and an item with an empty name close the popup
 * through closeBuyMoreTimePopup.
 */
using UnityEngine;

public class TimeModeGameOverScreenManager : GUIItemsManager
{
	public GameObject subScreenManager;
	public GUITEXTCONTROLLER[] _GUITEXTCONTROLLER;
	GameManager _sGameManager;
	void Start ()
	{
		Init();
		_sGameManager = GameManager.instance;
	}
	public override void OnSelectedEvent(GUIItem item)
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
		{
			if(item.name == "MenuButton")
			{
				Application.LoadLevel("Cricket");
			}else if(item.name == "RetryButton")
			{
				_sGameManager.ResetTimeModeGamePlay();
				_screenManager.LoadScreen("TimeAttackHUDScreen");
			}else if(item.name == "GetMoreTimeButton")
			{
				createBuyMoreTimePopup();
			}else if(item.name == "firstPackButton")
			{
				closeBuyMoreTimePopup(1);
			}else if(item.name == "SecondPackButton")
			{
				closeBuyMoreTimePopup(2);
			}else if(item.name == "ThirdPackButton")
			{
				closeBuyMoreTimePopup(3);
			}else if(item.name == "FourthPackButton")
			{
				closeBuyMoreTimePopup(4);
			}else if(item.name == string.Empty){
				closeBuyMoreTimePopup(0);
			}
		}
	}
	void createBuyMoreTimePopup(){
		// Input stays off until a pack button or an empty-named item re-enables the main screen
		// manager's input in closeBuyMoreTimePopup.
		_screenManager.DisableInput();	
		Instantiate(subScreenManager);
	}
	
	/// <summary>
	/// Index 0 only closes and restores input. Index 1 to 4 also returns the main screen manager to
	/// the time attack HUD and adds TimeTobeAddedValues[index - 1], so pack 2 adds element 1. Other
	/// values do nothing.
	/// </summary>
	void closeBuyMoreTimePopup(int index){
		switch(index){
		case 0: 
			_sGameManager._sGUIHandler._MainScreenManager.EnableInput();
			_screenManager.closeScreenManager(); 
		break;
		case 1:
			_screenManager.closeScreenManager();
			_sGameManager._sGUIHandler._MainScreenManager.EnableInput();
			_sGameManager._sGUIHandler._MainScreenManager.LoadScreen("TimeAttackHUDScreen");
			_sGameManager.addedTimeResetTimeMode(_sGameManager._TimeModeController.TimeTobeAddedValues[0]);
		break;
		case 2:
			_screenManager.closeScreenManager();
			_sGameManager._sGUIHandler._MainScreenManager.EnableInput();
			_sGameManager._sGUIHandler._MainScreenManager.LoadScreen("TimeAttackHUDScreen");
			_sGameManager.addedTimeResetTimeMode(_sGameManager._TimeModeController.TimeTobeAddedValues[1]);
			break;
		case 3:
			_screenManager.closeScreenManager();
			_sGameManager._sGUIHandler._MainScreenManager.EnableInput();
			_sGameManager._sGUIHandler._MainScreenManager.LoadScreen("TimeAttackHUDScreen");
			_sGameManager.addedTimeResetTimeMode(_sGameManager._TimeModeController.TimeTobeAddedValues[2]);
			break;
		case 4:
			_screenManager.closeScreenManager();
			_sGameManager._sGUIHandler._MainScreenManager.EnableInput();
			_sGameManager._sGUIHandler._MainScreenManager.LoadScreen("TimeAttackHUDScreen");
			_sGameManager.addedTimeResetTimeMode(_sGameManager._TimeModeController.TimeTobeAddedValues[3]);
			break;
		}
	}
}
