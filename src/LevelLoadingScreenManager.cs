/*
 * Builds the level start screen, used in three modes. It shows the coin cost for its mode, stars
 * earned, objective, level number, balls, best score and power-up counts. It sells bomb and
 * splitter power-ups for 10 coins each, up to buy limits read from the GUI handler. Play, replay
 * and next-level buttons deduct the matching coin cost and hand off to the GUI handler, or open a
 * not-enough-coins pop-up when coins fall short. The screen registers itself and its coin text
 * with the GUI handler on start, and unregisters the coin text when its exit animation finishes.
 */
using UnityEngine;

public class LevelLoadingScreenManager : GUIItemsManager {
	/// <summary>
	/// Sets which cost is shown: FirstTime and Next show the play cost, Replay shows the replay
	/// cost.
	/// </summary>
	public enum ScreenType
	{
		FirstTime,
		Replay,
		Next
	}
	
	public ScreenType _ScreenType;
	
	public GameObject _CoinText;
	
	private GameManager _sGameManager;
	private GUIHandler 			_sGUIHANDLER;
	private GUIText 			LevelObjectiveTextObj,
								LevelIndexTextObj,
								BallAvailableTextObj;
	
	public GUIItemText BestScoreText;
	public GUIItemText CoinNeededText;
	public GameObject[] StarObject;
	
	private GUIText 			BombPowerUpCounttextObj;
	private GUIText   SplitterPowerUpCountText;
	
	private int miSplitterPowerUpToBuy;
	private int miBombPowerUpToBuy;
	void Start () {
		Init();
		_sGameManager 	= GameManager.instance;
		_sGUIHANDLER 	= GameManager.instance._sGUIHandler;
		_sGUIHANDLER.LevelLoadingScreen = gameObject;
		_sGUIHANDLER.addCoinTextsObjects(_CoinText);
		if(_ScreenType == ScreenType.FirstTime)
		{
			CoinNeededText.guiText.text = _sGUIHANDLER.GetPlayCoinRequired()+string.Empty;
		}
		else if(_ScreenType == ScreenType.Replay)
		{
			CoinNeededText.guiText.text = _sGUIHANDLER.GetReplayCoinRequired()+string.Empty;
		}
		if(_ScreenType == ScreenType.Next)
		{
			CoinNeededText.guiText.text = _sGUIHANDLER.GetPlayCoinRequired()+string.Empty;
		}
		
		// Activates StarObject[0] through StarObject[Starachieved-1]; for example, 3 turns on the
		// first three, so the array needs as many entries as the highest star count.
		int Starachieved = _sGUIHANDLER.GetStarAchievedValue();
		for(int i=0;i<Starachieved;i++)
		{
			StarObject[i].SetActive(true);
		}
		
		// Children are found by name, so these names must match the screen's hierarchy before
		// setLevelObjective uses the fields.
		LevelObjectiveTextObj = transform.Find("ObjectiveText").guiText;
		LevelIndexTextObj = transform.Find("LevelIndexText").guiText;
		BallAvailableTextObj  = transform.Find("BallsAvailableText").guiText;
		
		BombPowerUpCounttextObj = transform.Find("BombPowerUpAvailableText").guiText;
		SplitterPowerUpCountText = transform.Find("SplitterPowerUpAvailableText").guiText;
		setLevelObjective(_sGUIHANDLER.LevelIndexStatus);
		
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads,string.Empty,null);
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen,"Level Loading Screen",null);
	}
	
	private void setLevelObjective(int LevelIndex)
	{
		LevelIndexTextObj.text="Level "+_sGUIHANDLER.getLevelIndexToShowinLevelSelection();
		LevelObjectiveTextObj.text =_sGUIHANDLER.getObjectiveforLevelSelction();
		BallAvailableTextObj.text = "Balls Available\n"+_sGUIHANDLER.getBallsAvailableInLevelSelection();
		BestScoreText.guiText.text = "Your Best : "				+ _sGUIHANDLER.getBestScoreInLevel()+string.Empty;
		// The remaining buy limits are copied into counters that each purchase decrements and that
		// ConditionTabs reads.
		miBombPowerUpToBuy 			= _sGUIHANDLER.getBombAvailableToBuyInLevelSelection();
		miSplitterPowerUpToBuy  	= _sGUIHANDLER.getSplitterAvailableToBuyInLevelSelection();
		BombPowerUpCounttextObj.text 	= ""+_sGUIHANDLER.GetBombAvailableInLevelSelection();
		SplitterPowerUpCountText.text 	= ""+_sGUIHANDLER.GetSplitterAvailableInLevelSelection();
		 // ConditionTabs passes index 0 with the bomb counter and index 1 with the splitter
		 // counter, matching this registration order.
		 setAsTabButton("BombPowerUpButton");
		 setAsTabButton("SplitterPowerUpButton");
		ConditionTabs();
	}
	
	public override void OnSelectedEvent(GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager !=null)
		{
			if(item.name	=="PlayButton")
			{
				// Play always charges GetPlayCoinRequired, checked against the player manager's
				// total. On success the level starts, the background and screen manager close, and
				// then the analytics event is sent.
				if(_sGameManager.scrPlayerManager.GetTotalCoinStatus()>=_sGUIHANDLER.GetPlayCoinRequired())
				{
					GameManager.instance.scrPlayerManager.SetTotalCoinStatus(eOperation.Substract,_sGUIHANDLER.GetPlayCoinRequired());
					_sGUIHANDLER.gotoLevelGamePlay();
					_sGUIHANDLER.createBGState("close");
					_screenManager.closeScreenManager();
					SendFlurry();
				}
				else
				{
					_sGUIHANDLER.GenratePopUp(_screenManager);
				}
			}
			
			else if(item.name	=="BombPowerUpButton")
			{
				// A purchase needs at least one buy left and 10 coins; for example, 25 coins with
				// 2 buys left becomes 15 and 1, then 5 and 0, after which presses do nothing. With
				// buys left but under 10 coins, the second branch opens the pop-up.
				if(miBombPowerUpToBuy>=1 && _sGameManager.scrPlayerManager.GetTotalCoinStatus()>=10)
				{
					GameManager.instance.scrPlayerManager.SetTotalCoinStatus(eOperation.Substract,10);/// 10 is simple bombs cost
					miBombPowerUpToBuy-=1;
					_sGUIHANDLER.AddBombPowerUp();
					BombPowerUpCounttextObj.text = ""+_sGUIHANDLER.GetBombAvailableInLevelSelection();
					ConditionTabs();
				}
				else if(miBombPowerUpToBuy>=1 && _sGameManager.scrPlayerManager.GetTotalCoinStatus()!=10)
				{
					_sGUIHANDLER.GenratePopUp(_screenManager);
				}
			}
			
			
			else if(item.name	=="SplitterPowerUpButton")
			{
				// Follows the same rules as the bomb purchase: 10 coins per splitter, limited by
				// miSplitterPowerUpToBuy.
				if(miSplitterPowerUpToBuy>=1 && _sGameManager.scrPlayerManager.GetTotalCoinStatus()>=10)
				{
					GameManager.instance.scrPlayerManager.SetTotalCoinStatus(eOperation.Substract,10);/// 10 is simple splitter cost
					miSplitterPowerUpToBuy-=1;
					_sGUIHANDLER.AddSplitterPowerUp();
					SplitterPowerUpCountText.text 	= ""+_sGUIHANDLER.GetSplitterAvailableInLevelSelection();
					ConditionTabs();
				}
				else if(miSplitterPowerUpToBuy>=1 && _sGameManager.scrPlayerManager.GetTotalCoinStatus()!=10)
				{
					_sGUIHANDLER.GenratePopUp(_screenManager);
				}
			}
			else if(item.name	=="BackButton")
			{
				_screenManager.closeScreenManager();
			}
			else if(item.name	=="HomeButton")
			{
				gotoHome();
			}
			else if(item.name	=="ReplayLevel")
			{
				ReplayLevel();
			}
			else if(item.name	=="NextLevel")
			{
				GoToNextLevel();
			}
		}
	}
	public override void OnExitAnimationCompleted ()
	{
		_sGUIHANDLER.removeCoinTextsObjects(_CoinText);
		// Only the instance named LevelLoadingScreen(Clone) re-enables the level selection screen
		// on exit.
		if(transform.name == "LevelLoadingScreen(Clone)")
			_sGUIHANDLER.EnableLevelSelectionScreen();
	}
	
	private void gotoHome()
	{
		_screenManager.LoadScreen("MainScreen");
	}
	
	private void ReplayLevel()
	{
		// Replay reads the coin total from the PlayerPrefs key TotalCoin and charges the replay
		// cost, then loads LevelLoadedScreen and calls replayagain.
		if(PlayerPrefs.GetInt("TotalCoin")>=_sGUIHANDLER.GetReplayCoinRequired())
		{
			GameManager.instance.scrPlayerManager.SetTotalCoinStatus(eOperation.Substract,_sGUIHANDLER.GetReplayCoinRequired());
			_screenManager.LoadScreen("LevelLoadedScreen");
			_sGUIHANDLER.createBGState("close");
			_sGUIHANDLER.replayagain();
		}
		else
		{
			_sGUIHANDLER.GenratePopUp(_screenManager);
		}
	}

	private void GoToNextLevel()
	{
		// Follows the same flow as ReplayLevel, but charges GetNextLevelPlayCoinRequird and ends
		// with the handler's GoToNextLevel.
		if(PlayerPrefs.GetInt("TotalCoin")>=_sGUIHANDLER.GetNextLevelPlayCoinRequird())
		{
			GameManager.instance.scrPlayerManager.SetTotalCoinStatus(eOperation.Substract,_sGUIHANDLER.GetNextLevelPlayCoinRequird());
			_screenManager.LoadScreen("LevelLoadedScreen");
			_sGUIHANDLER.createBGState("close");
			_sGUIHANDLER.GoToNextLevel();
		}
		else
		{
			_sGUIHANDLER.GenratePopUp(_screenManager);
		}
	}
	
	private void ConditionTabs()
	{
		// Each tab index gets exactly one call: true once its counter is zero or below, false
		// while buys remain.
		if(miBombPowerUpToBuy<=0)
		{
			setTabButtonActive(0,true);
		}
		
		if(miSplitterPowerUpToBuy<=0)
		{
			setTabButtonActive(1, true);
		}
		if(miBombPowerUpToBuy>0)
		{
			setTabButtonActive(0,false);
		}
		
		if(miSplitterPowerUpToBuy>0)
		{
			setTabButtonActive(1,false);
		}
	}
	
	public override void OnBackButton()
	{
		// Back does nothing while a NotEnoughCoinScreen instance exists. Otherwise the
		// LevelLoadingScreen instance closes its screen manager, and any other instance goes to
		// MainScreen.
		if(GameObject.Find("NotEnoughCoinScreen(Clone)") ==null)
		{
			if(transform.name != "LevelLoadingScreen(Clone)")
			{
				gotoHome();
			}
			else
			{
				_screenManager.closeScreenManager();
			}
		}
	}
	
	/// <summary>
	/// Sends Played_&lt;country&gt;_Level&lt;shown index&gt;Pack&lt;n&gt; as an analytics event,
	/// where the pack number cycles 1, 2, 3 every ten actual level indices. For example, country SA
	/// with shown index 2 and actual index 72 gives Played_SouthAfrica_Level2Pack2. Unknown
	/// countries give MissingEnvironmentIndex, and indices above 90 get no suffix.
	/// </summary>
	void SendFlurry()
	{
		string PlayString = "Played";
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
		string totalTrigger = PlayString+"_"+triggerState+"_"+LevelName;
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,totalTrigger,null);
	}
}
