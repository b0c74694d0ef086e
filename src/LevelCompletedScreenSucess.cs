/*
 * Builds the success result screen. On start it registers its coin text and asks the GUI handler
 * to update pack status and previous-pack stars. It then shows the objective, bat bonus, current
 * and total score, coins earned, and one star object per star achieved, and hides Next after every
 * tenth level. It also sends an analytics event and banner and screen-view requests. When the
 * entry animation finishes, the game moves to GameTimeOver with a full-screen ad and RateApp. The
 * coin text is unregistered on exit.
 */
using UnityEngine;

public class LevelCompletedScreenSucess : GUIItemsManager {

	public GUIItemText 	BatBonusText,
						CurrentScoreText,
						totalScoreText,
						CoinEarnedTextValue;
	public GameObject[] StarObject;
	public GameObject _CoinText;
	
	private GameManager _sGameManager;
	private GUIHandler 			_sGUIHANDLER;
	private GUIText 			LevelObjectiveTextObj;

	public GameObject _NextButton, _NextText;

	void Start ()
	{
		Init();
		_sGameManager = GameManager.instance;
		_sGUIHANDLER = GameManager.instance._sGUIHandler;
		_sGUIHANDLER.addCoinTextsObjects(_CoinText);
		_sGUIHANDLER.checkForPackStatus();
		_sGUIHANDLER.CheckPrevPackStars();
		LevelObjectiveTextObj = transform.Find("ObjectiveText").guiText;
		setLevelObjective(_sGUIHANDLER.LevelIndexStatus);
		
		CoinEarnedTextValue.guiText.text = _sGUIHANDLER.CurrentLevelCoin+string.Empty;
		
		// Levels whose index is a multiple of ten lose both the Next button and its label; for
		// example, index 20 gives 20 % 10 == 0 and both are hidden, while 21 leaves them in their
		// scene state.
		if ((_sGUIHANDLER.LevelIndexStatus % 10) == 0) {
			_NextText.SetActive(false);
			_NextButton.SetActive(false);
		}

	SendFlurry();
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads,string.Empty,null);
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen,"Level Finished Screen",null);
	}
	
	
	private void setLevelObjective(int LevelIndex)
	{
		LevelObjectiveTextObj.text =_sGUIHANDLER.getObjectiveforLevelSelction();
		BatBonusText.guiText.text 	= "Bat Bonus : "		+ _sGameManager.BatBonusScore+string.Empty;
		CurrentScoreText.guiText.text = "Current Score : "		+ _sGameManager.currentScoreSucess+string.Empty;
		totalScoreText.guiText.text = "Score : "				+ _sGUIHANDLER.CurrentScoreLevelSuccess+string.Empty;
		
		// Activates the first CurrentLevelStarAchieved entries; for example, 2 stars turns on
		// StarObject[0] and [1]. StarObject must hold at least as many entries as the highest star
		// count, and later stars keep their scene state.
		for(int i =0 ;i<_sGUIHANDLER.CurrentLevelStarAchieved;i++)
		{
			StarObject[i].SetActive(true);
		}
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
	
	/// <summary>
	/// Home and back both load MainScreen and then set the game state to GameQuit.
	/// </summary>
	void HomeButtonEvent()
	{
		_screenManager.LoadScreen("MainScreen");
		_sGameManager.UpdaatingGameStates(eGameStates.GameQuit);
	}
	
	/// <summary>
	/// Only after the entry animation does the game move to GameTimeOver, followed by a full-screen
	/// ad request and RateApp.
	/// </summary>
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
	/// Sends Completed_&lt;country&gt;_Level&lt;shown index&gt;Pack&lt;n&gt; as an analytics event.
	/// The pack number cycles 1, 2, 3 every ten actual level indices (1–10 is Pack1, 11–20 Pack2,
	/// 21–30 Pack3, 31–40 Pack1 again, up to 90). For example, country IND with shown index 7 and
	/// actual index 47 gives Completed_India_Level7Pack2; above 90 the suffix is left off.
	/// </summary>
	void SendFlurry()
	{
		string completedString = "Completed";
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
		string totalTrigger = completedString+"_"+triggerState+"_"+LevelName;
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,totalTrigger,null);
	}
}
