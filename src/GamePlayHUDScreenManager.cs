/*
 * Drives the in-game HUD. Start registers it with the GUI handler and sets up the Bomb and
 * Splitter tabs. In time-based mode, Start also hands its text fields and progress bar to the time
 * mode controller. Choosing a power-up sets it for the next ball and resets both tabs until
 * activateTabs runs again. After the entry animation enables bowling, FixedUpdate counts time and
 * loads the instruction screen once _fDelayTime has passed and no power-up type screen is open.
 */
using UnityEngine;

public class GamePlayHUDScreenManager : GUIItemsManager 
{
	
	private	GameManager			_sGameManager;
	private GUIHandler			_sGUIHandler;
	private LevelsDetails		_sLevelsDetails;
	
	private GUIText	_objText;

	public GUIItemText TimeProgressingText;
	public GUIItemText BallCountText;
	public GUIItemText ScoreText;
	public GUIItemText ObjectiveText;
	public GUIItemText BombCountText;
	public GUIItemText SplitterContText;
	
	public ProgrssbarScript		  _sProgrssbarScript;
	
	public float				_fDelayTime;
	
	/// <summary>
	/// True while the instruction timer counts; LoadInsruction sets it true again, so the
	/// instruction screen loads again after each further _fDelayTime.
	/// </summary>
	private bool				mbpause;
	
	private float				startTime;
	
	private void Start()
	{
		Init();
		_sGameManager = GameManager.instance;
		_sGUIHandler = _sGameManager._sGUIHandler;
		_sGUIHandler._GamePlayHUDManager = this;
		setAsTabButton("BombButton");
		setAsTabButton("SplitterButton");
		// Both tabs first get the flag deactivateTabs uses; activateTabs at the end of Start
		// changes only those with stock above zero.
		setTabButtonActive(0, true);
		setTabButtonActive(1, true);
		BombCountText.guiText.text = _sGameManager.BombAvailableLevel + string.Empty;
		SplitterContText.guiText.text = _sGameManager.SplitterAvailableLevel + string.Empty;
		if(_sGameManager._GAMEMODE == GAMEMODE.TIMEBASED  )
		{
			_sGameManager._TimeModeController._timeText = TimeProgressingText.guiText;
			_sGameManager._TimeModeController._ProgressBarScript = _sProgrssbarScript;
			_sGameManager._TimeModeController._timeText.text = ""+_sGameManager._TimeModeController.TotalTimeAvailable;
			_sGameManager._TimeModeController._BallsCountText = BallCountText.guiText;
			_sGameManager._TimeModeController._ScoreText = ScoreText.guiText;
		}
		activateTabs();
		
		ExternalInterfaceHandler.Instance.SendRequest(
			eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen,
			"Game Play Screen", 
			null
		);
	}
	public override void OnSelectedEvent (GUIItem item)
	{	
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled  && _screenManager != null)
		{
			if(item.name == "PauseButton"){	
				_sGameManager.UpdaatingGameStates(eGameStates.GamePaused); 
			}
			else if(item.name == "BombButton"){
				_sGameManager.SettingNextBallPowerUp(POWERUPTYPE.BOMB);
				_sGameManager.GetScoreMultiplier();
				deactivateTabs();
				BombCountText.guiText.text = _sGameManager.BombAvailableLevel + string.Empty;
			}
			else if(item.name == "SplitterButton"){
				_sGameManager.SettingNextBallPowerUp(POWERUPTYPE.SPLITTER);
				_sGameManager.GetScoreMultiplier();
				deactivateTabs();
				SplitterContText.guiText.text = _sGameManager.SplitterAvailableLevel + string.Empty;
			}
		}
	}
	
	public override void OnEntryAnimationCompleted()
	{
		_sGameManager._sBowlerController.EnableBowling();
		startTime = 0;
		mbpause = true;
		ExternalInterfaceHandler.Instance.SendRequest(
			eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads,
			string.Empty,
			null
		);
	}
	
	public override void OnExitAnimationCompleted()
	{
		ExternalInterfaceHandler.Instance.SendRequest(
			eEXTERNAL_REQ_TYPE.Hide_Banner_Ads,
			string.Empty,
			null
		);
	}
	
	private void FixedUpdate()
	{
		if(mbpause)
		{
			// Inside FixedUpdate, Time.deltaTime gives the fixed step, so startTime adds up game
			// seconds at the physics rate.
			startTime += Time.deltaTime;
			// With _fDelayTime 5, loading happens on the first step where startTime reaches 5 and
			// no PowerUpTypeScreen clone exists; while that screen is open the count keeps growing
			// and the load waits.
			if(startTime>=_fDelayTime &&
			   GameObject.Find("PowerUpTypeScreen(Clone)") == null)
			{
				mbpause = false;
				LoadInsruction();
			}
		}
	}
	
	private void LoadInsruction()
	{
		startTime = 0;	
		mbpause = true;
		_sGUIHandler.LoadInsructionScreen();
	}	
	
	public void deactivateTabs()
	{
		setTabButtonActive(0, true);
		setTabButtonActive(1, true);
		BombCountText.guiText.text = string.Empty;
		SplitterContText.guiText.text = string.Empty;
	}
	
	public void activateTabs()
	{
		// A count of 0 or less leaves that tab's state as it was and blanks its text instead of
		// showing 0.
		if(_sGameManager.BombAvailableLevel >0)
		{
			setTabButtonActive(0, false);
			BombCountText.guiText.text = _sGameManager.BombAvailableLevel + string.Empty;
		}
		if(_sGameManager.SplitterAvailableLevel >0)
		{
			setTabButtonActive(1, false);
			SplitterContText.guiText.text = _sGameManager.SplitterAvailableLevel + string.Empty;
		}
		if(_sGameManager.BombAvailableLevel <= 0)
		{
			BombCountText.guiText.text = string.Empty;
		}
		if(_sGameManager.SplitterAvailableLevel <= 0)
		{
			SplitterContText.guiText.text = string.Empty;
		}
	}
	
	public override void OnBackButton()
	{
		// Back pauses the game only while the screen manager's input is enabled.
		if(_screenManager.isInputEnabled())
		{
			_sGameManager.UpdaatingGameStates(eGameStates.GamePaused); 
		}
	}
	
}
