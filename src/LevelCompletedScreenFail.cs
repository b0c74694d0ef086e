/*
 * Builds the failure result screen. On start it registers its coin text with the GUI handler,
 * fills the score, progress and objective texts, picks a tip by progress, sends an analytics
 * event, and requests a top banner and a screen-view hit. When the entry animation finishes, the
 * game moves to GameTimeOver, a full-screen ad is requested and RateApp is called. When the exit
 * animation finishes, the coin text is unregistered. Button presses are handled only while the
 * manager is Settled and has a screen manager.
 */
using UnityEngine;

public class LevelCompletedScreenFail : GUIItemsManager {
	public GameObject _CoinText;
	public GUIText 		_ScoreText,_ProgressionText,
						_TipText;
	private GameManager _sGameManager;
	private GUIHandler 	_sGUIHANDLER;
	private GUIText 	LevelObjectiveTextObj;

	public string[] FailTips;
	void Start () 
	{		
		Init();
		_sGameManager 	= GameManager.instance;
		_sGUIHANDLER 	= GameManager.instance._sGUIHandler;
		_sGUIHANDLER.addCoinTextsObjects(_CoinText);
		_ScoreText.text 		= "Score : "			+ _sGameManager.scoreStatus;
		_ProgressionText.text 	= "Progress : "			+ _sGameManager._ProgressionOfLevel;
		
		LevelObjectiveTextObj = transform.Find("ObjectiveText").guiText;
		setLevelObjective(_sGUIHANDLER.LevelIndexStatus);
		
		// Progress is bucketed in steps of ten: up to 10 picks FailTips[0], (10,20] picks
		// FailTips[1], and so on up to (80,90] for FailTips[8]; for example, progress 35 picks
		// FailTips[3]. Above 90 no branch matches and the tip keeps its scene text, so FailTips
		// needs nine entries.
		if(_sGameManager._ProgressionOfLevel<=10)
		{
			_TipText.text 			= FailTips[0] + string.Empty;
			
		}
		if(_sGameManager._ProgressionOfLevel > 10 && _sGameManager._ProgressionOfLevel <=20)
		{
			_TipText.text 			= FailTips[1] + string.Empty;
		}
		if(_sGameManager._ProgressionOfLevel > 20 && _sGameManager._ProgressionOfLevel <=30)
		{
			_TipText.text 			= FailTips[2] + string.Empty;
		}
		
		if(_sGameManager._ProgressionOfLevel > 30 && _sGameManager._ProgressionOfLevel <=40)
		{
			_TipText.text 			= FailTips[3] + string.Empty;
		}
		
		if(_sGameManager._ProgressionOfLevel > 40 && _sGameManager._ProgressionOfLevel <=50)
		{
			_TipText.text 			= FailTips[4] + string.Empty;
		}
		
		if(_sGameManager._ProgressionOfLevel > 50 && _sGameManager._ProgressionOfLevel <=60)
		{
			_TipText.text 			= FailTips[5] + string.Empty;
		}
		
		if(_sGameManager._ProgressionOfLevel > 60 && _sGameManager._ProgressionOfLevel <=70)
		{
			_TipText.text 			= FailTips[6] + string.Empty;
		}
		
		if(_sGameManager._ProgressionOfLevel > 70 && _sGameManager._ProgressionOfLevel <=80)
		{
			_TipText.text 			= FailTips[7] + string.Empty;
		}
		
		if(_sGameManager._ProgressionOfLevel > 80 && _sGameManager._ProgressionOfLevel <=90)
		{
			_TipText.text 			= FailTips[8] + string.Empty;
		}
		
		SendFlurry();
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads,string.Empty,null);	
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen,"Level Failed Screen",null);	
	}
	
	private void setLevelObjective(int LevelIndex)
	{
			// The objective text is read from the GUI handler's current level selection.
			LevelObjectiveTextObj.text =_sGUIHANDLER.getObjectiveforLevelSelction();
	}
	
	public override void OnSelectedEvent(GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager !=null)
		{
			if(item.name	=="HomeButton")
			{
				HomeButtonEvent();
			}
			else if(item.name == "ReplayButton")
			{
				_sGameManager.UpdaatingGameStates(eGameStates.GameReplay);
			}
			else if(item.name == "NextButton")
			{
				_sGameManager.UpdaatingGameStates(eGameStates.GameNextLevel);
			}
		}
	}
	
	void HomeButtonEvent()
	{
		// Loads MainScreen and then sets the game state to GameQuit; the back button takes the
		// same path.
		_screenManager.LoadScreen("MainScreen");
		_sGameManager.UpdaatingGameStates(eGameStates.GameQuit);
	}
	
	public override void OnEntryAnimationCompleted ()
	{
		_sGameManager.UpdaatingGameStates(eGameStates.GameTimeOver);
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads,string.Empty,null);
		_sGameManager.RateApp();
	}
	
	public override void OnExitAnimationCompleted ()
	{
		_sGUIHANDLER.removeCoinTextsObjects(_CoinText);
	}
	
	public override void OnBackButton()
	{
		HomeButtonEvent();
	}
	
	/// <summary>
	/// Sends an analytics event named Failed_&lt;country&gt;_Level&lt;shown index&gt;Pack&lt;n&gt;.
	/// The pack number cycles 1, 2, 3 every ten actual level indices, so 1–10, 31–40 and 61–70 give
	/// Pack1. An unknown country gives MissingEnvironmentIndex, and an index above 90 gets no pack
	/// suffix. For example, country WI with shown index 5 and actual index 25 gives
	/// Failed_WestIndies_Level5Pack3.
	/// </summary>
	void SendFlurry()
	{
		string failString = "Failed";
		string triggerState;
		switch(_sGameManager._eCOUNTRY){
		case COUNTRY.SA:
			triggerState = "SouthAfrica";
			break;
		case COUNTRY.WI:
			triggerState = "WestIndies";
			break;
		case COUNTRY.IND:
			triggerState = "India";
			break;
		default:
			triggerState = "MissingEnvironmentIndex";
			break;
		}
		string LevelName = "Level"+_sGUIHANDLER.getLevelIndexToShowinLevelSelection();
		// Zero and negative indices also land in this first branch.
		if(_sGUIHANDLER.getActualLevelIndexinLevelSelction()<=10)
		{
			LevelName+="Pack1";
		}
		else if(_sGUIHANDLER.getActualLevelIndexinLevelSelction()>10 && _sGUIHANDLER.getActualLevelIndexinLevelSelction()<=20)
		{
			LevelName+="Pack2";
		}
		else if(_sGUIHANDLER.getActualLevelIndexinLevelSelction()>20 && _sGUIHANDLER.getActualLevelIndexinLevelSelction()<=30)
		{
			LevelName+="Pack3";
		}
		else if(_sGUIHANDLER.getActualLevelIndexinLevelSelction()>30 && _sGUIHANDLER.getActualLevelIndexinLevelSelction()<=40)
		{
			LevelName+="Pack1";
		}
		else if(_sGUIHANDLER.getActualLevelIndexinLevelSelction()>40 && _sGUIHANDLER.getActualLevelIndexinLevelSelction()<=50)
		{
			LevelName+="Pack2";
		}
		else if(_sGUIHANDLER.getActualLevelIndexinLevelSelction()>50 && _sGUIHANDLER.getActualLevelIndexinLevelSelction()<=60)
		{
			LevelName+="Pack3";
		}
		else if(_sGUIHANDLER.getActualLevelIndexinLevelSelction()>60 && _sGUIHANDLER.getActualLevelIndexinLevelSelction()<=70)
		{
			LevelName+="Pack1";
		}
		else if(_sGUIHANDLER.getActualLevelIndexinLevelSelction()>70 && _sGUIHANDLER.getActualLevelIndexinLevelSelction()<=80)
		{
			LevelName+="Pack2";
		}
		else if(_sGUIHANDLER.getActualLevelIndexinLevelSelction()>80 && _sGUIHANDLER.getActualLevelIndexinLevelSelction()<=90)
		{
			LevelName+="Pack3";
		}
		string totalTrigger = failString+"_"+triggerState+"_"+LevelName;
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,totalTrigger,null);
	}
}
