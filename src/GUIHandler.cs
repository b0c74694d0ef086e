using UnityEngine;

/// <summary>
/// The screens' bookkeeping: which screen, pack and level is open, coins and stars, objectives and
/// power-ups of the level. It sits on the main camera; screens reach it through
/// GameManager.instance._sGUIHandler.
/// </summary>
public class GUIHandler : MonoBehaviour
{
	public Transform _BatsMenTransfrom;
	public Transform _BatTransfrom;
	public GamePlayHUDScreenManager _GamePlayHUDManager;
	public int _LoadedPackForLockingState;
	public ScreenManager _MainScreenManager;
	/// <summary>
	/// Indexed by pack, 0..8.
	/// </summary>
	public PackDetails[] _PackDetails;
	public ScreenManager _PlayerCustomizationSubScreenManager;
	public eShopCalledScreen _ShopCalledScreen;
	public int CurrentLevelCoin;
	public int CurrentLevelStarAchieved;
	public int CurrentScoreLevelSuccess;
	public int LevelIndexStatus;
	public GameObject LevelLoadingScreen;
	public GameObject LevelSelectionScreen;
	public GameObject PackSelectionScreen;
	public ShopScreenManager sShopScreenManager;
	/// <summary>
	/// The background behind the screens while the 3D menu is closed.
	/// </summary>
	public GameObject _BGState;
	/// <summary>
	/// The prefab shown for a moment when the coins are too few.
	/// </summary>
	public GameObject _LessCoinsEffect;

	private System.Collections.Generic.List<GameObject> mCoinTexts = new System.Collections.Generic.List<GameObject>();

	void Awake()
	{
		_MainScreenManager = GameObject.Find("MainScreenManager").GetComponent<ScreenManager>();
	}

	/// <summary>
	/// "open" shows the background, "close" hides it.
	/// </summary>
	public void createBGState(string state)
	{
		_BGState.SetActive(state == "open");
	}

	/// <summary>
	/// The screen manager under the not-enough-coins pop-up; its input is off while the pop-up, or
	/// the shop opened from it, is up.
	/// </summary>
	private ScreenManager mScreenManagerToDisable;

	/// <summary>
	/// The screen manager under the pop-up takes input again.
	/// </summary>
	public void EnableScreenManager()
	{
		mScreenManagerToDisable.EnableInput();
	}

	public ScreenManager readScreenManagerToDisable()
	{
		return mScreenManagerToDisable;
	}

	/// <summary>
	/// Opens "NotEnoughCoinScreen" in the game manager's pop-up manager over the caller, whose
	/// input goes off until EnableScreenManager.
	/// </summary>
	public void GenratePopUp(ScreenManager caller)
	{
		mScreenManagerToDisable = caller;
		caller.DisableInput();
		GameManager.instance.PopUpScreenManager.EnableInput();
		GameManager.instance.PopUpScreenManager.LoadScreen("NotEnoughCoinScreen");
	}

	public void ShowLessCoinsEffect()
	{
		Destroy(Instantiate(_LessCoinsEffect), 1.5f);
	}

	/// <summary>
	/// The coin text shows the coin total until it is removed.
	/// </summary>
	public void addCoinTextsObjects(GameObject coinText)
	{
		mCoinTexts.Add(coinText);
		CheckCoinStatus();
	}

	public void removeCoinTextsObjects(GameObject coinText)
	{
		mCoinTexts.Remove(coinText);
	}

	public void CheckCoinStatus()
	{
		for(int i = 0; i < mCoinTexts.Count; i++)
		{
			if(mCoinTexts[i] != null)
				mCoinTexts[i].guiText.text = "" + GameManager.instance.scrPlayerManager.GetTotalCoinStatus();
		}
	}

	/// <summary>
	/// The bonus screen's own screen manager, newest of all, so it takes the input.
	/// </summary>
	private ScreenManager mBonusScreenManager;

	private void openBonusScreen()
	{
		mBonusScreenManager = (Instantiate(Resources.Load("BonusScreenManager")) as GameObject).GetComponent<ScreenManager>();
	}

	/// <summary>
	/// The caller's input goes off and the bonus screen opens on top.
	/// </summary>
	public void createBonusScreen(ScreenManager caller)
	{
		caller.DisableInput();
		openBonusScreen();
	}

	/// <summary>
	/// From the not-enough-coins pop-up: the wheel's camera and the bonus screen on top.
	/// </summary>
	public void createBonusScreenFromBonus()
	{
		Instantiate(Resources.Load("BonusCameraNotEnoughCoin"));
		openBonusScreen();
	}

	/// <summary>
	/// The menu takes input again and its BonusHandler goes on: it shows the countdown once the
	/// free spins are off.
	/// </summary>
	public void closeBonusScreen()
	{
		mBonusScreenManager.closeScreenManager();
		_MainScreenManager.EnableInput();
		BonusHandler lBonusHandler = _MainScreenManager._CurrentScreen.GetComponent<BonusHandler>();
		if(PlayerPrefs.GetInt("ISBonusSpinsActive") == 0)
			lBonusHandler.GetComponent<MainScreenGUIItemsManager>().DeActivateFreeSpin();
		lBonusHandler.enabled = true;
		lBonusHandler.checkBonusState();
	}

	/// <summary>
	/// The not-enough-coins pop-up under the bonus screen takes input again.
	/// </summary>
	public void closeBonusScreenFromBonus()
	{
		mBonusScreenManager.closeScreenManager();
		GameManager.instance.PopUpScreenManager.EnableInput();
	}

	/// <summary>
	/// The shop replaces the not-enough-coins pop-up; closing it gives input back to the caller.
	/// </summary>
	public void LoadShopFromNotEnoughCoinsPopUp()
	{
		_ShopCalledScreen = eShopCalledScreen.NotEnoughCoins;
		GameManager.instance.PopUpScreenManager.LoadScreen("ShopScreen");
	}

	/// <summary>
	/// The player customisation screen opens in the shop's customisation sub-screen manager.
	/// </summary>
	public void createPlayerCustomization()
	{
		_PlayerCustomizationSubScreenManager.LoadScreen("PlayerSelectionSubScreen");
	}

	public void CreateBatsCustomization()
	{
		_PlayerCustomizationSubScreenManager.LoadScreen("BatsSelectionSubScreen");
	}

	/// <summary>
	/// The open customisation screen exits; its manager stays for the next one.
	/// </summary>
	public void closeCustomization()
	{
		_PlayerCustomizationSubScreenManager._CurrentScreen.GetComponent<GUIItemsManager>().State = eGUI_ITEMS_MANAGER_STATE.Exiting;
		_PlayerCustomizationSubScreenManager._CurrentScreen = null;
	}

	/// <summary>
	/// A tip shows over the game, unless it is paused.
	/// </summary>
	public void LoadInsructionScreen()
	{
		if(GameObject.Find("PauseScreen(Clone)") == null)
			Instantiate(Resources.Load("InstructionScreen"));
	}

	/// <summary>
	/// Removes the tutorial arrow if one is left.
	/// </summary>
	public void destroyTutorialArrow()
	{
		Destroy(GameObject.Find("TutorialArrow(Clone)"));
	}

	/// <summary>
	/// Scenes 1, 2 and 3 are South Africa, the West Indies and India.
	/// </summary>
	public void setSceneIndex(int index)
	{
		GameManager.instance._eCOUNTRY = (COUNTRY)(index - 1);
	}

	/// <summary>
	/// The levels, LevelIndex 1..90 at index LevelIndex - 1: pack n (index = country x 3 + pack,
	/// 0..8) holds levels 10n + 1 .. 10n + 10. Progress is kept in PlayerPrefs: "Level<LevelIndex>Stars"
	/// (0..3, the best stars earned), "Level<LevelIndex>BestScore" (the best score), both written
	/// when a level is won, and each pack's lock state (ePackLockState as int) under its
	/// _PlayerPrefForStoring ("SAPack2" ..).
	/// </summary>
	public LevelsDetails[] _LevelsDetails;
	/// <summary>
	/// Play cost and star rewards of a level's first clear, and of its replays; indexed by pack 0..8.
	/// </summary>
	public CoinDetailsFirstTime[] _CoinDetailsFirstTime;
	public CoinDetailsReplayTime[] _CoinDetailsReplayTime;
	/// <summary>
	/// A level button's background for 0..3 stars.
	/// </summary>
	public Texture[] _StarTextures;

	/// <summary>
	/// Lock states saved in PlayerPrefs replace the inspector ones.
	/// </summary>
	public void AssignPrefsValue()
	{
		for(int i = 0; i < _PackDetails.Length; i++)
			_PackDetails[i]._PackLockState = (ePackLockState)PlayerPrefs.GetInt(_PackDetails[i]._PlayerPrefForStoring, (int)_PackDetails[i]._PackLockState);
	}

	/// <summary>
	/// A country's second or third pack unlocks, and is saved, once the stars in the pack before
	/// reach its _StarsNeededInPrevLevel.
	/// </summary>
	public void checkForPackStatus()
	{
		for(int i = 0; i < _PackDetails.Length; i++)
		{
			if(i % 3 != 0 && _PackDetails[i]._PackLockState == ePackLockState.Locked && PackStars(i - 1) >= _PackDetails[i]._StarsNeededInPrevLevel)
			{
				_PackDetails[i]._PackLockState = ePackLockState.Unlocked;
				PlayerPrefs.SetInt(_PackDetails[i]._PlayerPrefForStoring, (int)ePackLockState.Unlocked);
			}
		}
	}

	/// <summary>
	/// Each pack's _StarsObtaineedInCurrentLevel becomes the stars earned in its levels; the locked
	/// screen shows the one of the pack before.
	/// </summary>
	public void CheckPrevPackStars()
	{
		for(int i = 0; i < _PackDetails.Length; i++)
			_PackDetails[i]._StarsObtaineedInCurrentLevel = PackStars(i);
	}

	/// <summary>
	/// The stars kept for the ten levels of pack 0..8.
	/// </summary>
	int PackStars(int pack)
	{
		int liStars = 0;
		for(int i = 1; i <= 10; i++)
			liStars += PlayerPrefs.GetInt("Level" + (pack * 10 + i) + "Stars");
		return liStars;
	}

	/// <summary>
	/// The pack _LoadedPackForLockingState is bought and saved, and its levels replace the locked
	/// screen.
	/// </summary>
	public void BuyPack()
	{
		_PackDetails[_LoadedPackForLockingState]._PackLockState = ePackLockState.Bought;
		PlayerPrefs.SetInt(_PackDetails[_LoadedPackForLockingState]._PlayerPrefForStoring, (int)ePackLockState.Bought);
		if(_LoadedPackForLockingState % 3 == 1)
			LevelSelectionScreen.GetComponent<LevelSelScreenManager>().SetPack2Tab();
		else
			LevelSelectionScreen.GetComponent<LevelSelScreenManager>().SetPack3Tab();
	}

	/// <summary>
	/// Level selection and the level list hide while the level-loading screen is up; no power-ups
	/// are bought for the level yet.
	/// </summary>
	public void createLevelLoadingScreen()
	{
		miBombsBought = 0;
		miSplittersBought = 0;
		LevelSelectionScreen.SetActive(false);
		PackSelectionScreen.SetActive(false);
	}

	/// <summary>
	/// Level selection and the level list show again, and the main screen manager takes input.
	/// </summary>
	public void EnableLevelSelectionScreen()
	{
		LevelSelectionScreen.SetActive(true);
		PackSelectionScreen.SetActive(true);
		_MainScreenManager.EnableInput();
	}

	/// <summary>
	/// The level LevelIndexStatus is built; level selection, shown again so that it can leave,
	/// gives way to the level-loaded screen.
	/// </summary>
	public void gotoLevelGamePlay()
	{
		setUpLevel();
		EnableLevelSelectionScreen();
		LevelSelectionScreen.GetComponent<LevelSelScreenManager>().gotoGamePlay();
	}

	public void replayagain()
	{
		setUpLevel();
	}

	/// <summary>
	/// The level after LevelIndexStatus, in its country (30 levels a country).
	/// </summary>
	public void GoToNextLevel()
	{
		LevelIndexStatus++;
		GameManager.instance._eCOUNTRY = (COUNTRY)((LevelIndexStatus - 1) / 30);
		setUpLevel();
	}

	/// <summary>
	/// The power-ups bought on the level-loading screen go into this play.
	/// </summary>
	void setUpLevel()
	{
		GameManager.instance.setUpLevel(CurrentLevel());
		miBombsBought = 0;
		miSplittersBought = 0;
	}

	/// <summary>
	/// A won level's result: stars from the level's star scores for the total score (at least
	/// one), coins from the first-clear table of its pack, or the replay table once it has stars;
	/// the coins are added, the best stars and score kept.
	/// </summary>
	public void setLevelResult(int pTotalScore)
	{
		LevelsDetails lLevel = CurrentLevel();
		int lPack = (LevelIndexStatus - 1) / 10;
		string lKey = "Level" + LevelIndexStatus;
		CurrentScoreLevelSuccess = pTotalScore;
		CurrentLevelStarAchieved = 1;
		if(pTotalScore >= lLevel.ScoreTOAchieve3Star)
			CurrentLevelStarAchieved = 3;
		else if(pTotalScore >= lLevel.ScoreToAchieve2Star)
			CurrentLevelStarAchieved = 2;
		CoinDetailsFirstTime lFirst = _CoinDetailsFirstTime[lPack];
		CoinDetailsReplayTime lReplay = _CoinDetailsReplayTime[lPack];
		int[] lCoins = { lFirst.CoinValue1StarAchieved, lFirst.CoinValue2StarAchieved, lFirst.CoinValue3StarAchieved };
		if(PlayerPrefs.GetInt(lKey + "Stars") > 0)
			lCoins = new int[] { lReplay.CoinValue1StarAchieved, lReplay.CoinValue2StarAchieved, lReplay.CoinValue3StarAchieved };
		CurrentLevelCoin = lCoins[CurrentLevelStarAchieved - 1];
		GameManager.instance.scrPlayerManager.SetTotalCoinStatus(eOperation.Add, CurrentLevelCoin);
		PlayerPrefs.SetInt(lKey + "Stars", Mathf.Max(CurrentLevelStarAchieved, PlayerPrefs.GetInt(lKey + "Stars")));
		PlayerPrefs.SetInt(lKey + "BestScore", Mathf.Max(pTotalScore, PlayerPrefs.GetInt(lKey + "BestScore")));
	}

	/// <summary>
	/// The time-attack screen with its country list.
	/// </summary>
	public void gotoTimeGamePlay()
	{
		_MainScreenManager.LoadScreen("TimeAttackScreen");
	}

	/// <summary>
	/// A timed game on the first level of the chosen country (30 levels a country), then the HUD.
	/// </summary>
	public void LoadTimeGamePlay()
	{
		LevelIndexStatus = (int)GameManager.instance._eCOUNTRY * 30 + 1;
		GameManager.instance.ResetTimeModeGamePlay();
		_MainScreenManager.LoadScreen("TimeAttackHUDScreen");
	}

	/// <summary>
	/// The level LevelIndexStatus.
	/// </summary>
	LevelsDetails CurrentLevel()
	{
		return _LevelsDetails[LevelIndexStatus - 1];
	}

	public int getActualLevelIndexinLevelSelction()
	{
		return LevelIndexStatus;
	}

	public int getLevelIndexToShowinLevelSelection()
	{
		return CurrentLevel().LevelIndexToShowInLevelLoading;
	}

	public int getBallsAvailableInLevelSelection()
	{
		return CurrentLevel().BallsAvailable;
	}

	public int getBestScoreInLevel()
	{
		return PlayerPrefs.GetInt("Level" + LevelIndexStatus + "BestScore");
	}

	public int GetStarAchievedValue()
	{
		return PlayerPrefs.GetInt("Level" + LevelIndexStatus + "Stars");
	}

	public Texture getStarsAchievedTexture(int levelIndex)
	{
		return _StarTextures[PlayerPrefs.GetInt("Level" + levelIndex + "Stars")];
	}

	public int GetPlayCoinRequired()
	{
		return _CoinDetailsFirstTime[(LevelIndexStatus - 1) / 10].PlayCoinReq;
	}

	public int GetReplayCoinRequired()
	{
		return _CoinDetailsReplayTime[(LevelIndexStatus - 1) / 10].PlayCoinReq;
	}

	public int GetNextLevelPlayCoinRequird()
	{
		return _CoinDetailsFirstTime[LevelIndexStatus / 10].PlayCoinReq;
	}

	public string getObjectiveforLevelSelction()
	{
		return CurrentLevel()._objectiveTobeShownInLevelLoading;
	}

	public string getObjectiveforPackSelection(int levelIndex)
	{
		return _LevelsDetails[levelIndex - 1]._objectiveTobeShownInPackSelection;
	}

	public string getObjectiveInLevelLoadingScreen()
	{
		return CurrentLevel()._objectiveTobeShownInLevelLoading;
	}

	public string getObjectiveInGamePlayHUD()
	{
		return CurrentLevel()._objToBeShownInHUD;
	}

	public string getObjectiveInPauseScreen()
	{
		return CurrentLevel()._objToBeShownInHUD;
	}

	public int GetBombAvailableInLevelSelection()
	{
		return CurrentLevel().BombPowerUp + miBombsBought;
	}

	public int GetSplitterAvailableInLevelSelection()
	{
		return CurrentLevel().SplitterPowerUp + miSplittersBought;
	}

	public int getBombAvailableToBuyInLevelSelection()
	{
		return CurrentLevel().BombPowerUpToAdd;
	}

	public int getSplitterAvailableToBuyInLevelSelection()
	{
		return CurrentLevel().SplitterPowerUpToAdd;
	}

	/// <summary>
	/// Power-ups bought on the level-loading screen, on top of the level's own.
	/// </summary>
	private int miBombsBought, miSplittersBought;

	public void AddBombPowerUp()
	{
		miBombsBought++;
	}

	public void AddSplitterPowerUp()
	{
		miSplittersBought++;
	}
}
