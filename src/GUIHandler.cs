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

	public void EnableScreenManager()
	{
	}

	public ScreenManager readScreenManagerToDisable()
	{
		return null;
	}

	public void GenratePopUp(ScreenManager caller)
	{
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
	/// When the bonus screen's manager goes, the newest remaining manager takes the input.
	/// </summary>
	public void closeBonusScreenFromBonus()
	{
		mBonusScreenManager.closeScreenManager();
	}

	public void LoadShopFromNotEnoughCoinsPopUp()
	{
	}

	public void createPlayerCustomization()
	{
	}

	public void CreateBatsCustomization()
	{
	}

	public void closeCustomization()
	{
	}

	public void LoadInsructionScreen()
	{
	}

	public void destroyTutorialArrow()
	{
	}

	/// <summary>
	/// Scenes 1, 2 and 3 are South Africa, the West Indies and India.
	/// </summary>
	public void setSceneIndex(int index)
	{
		GameManager.instance._eCOUNTRY = (COUNTRY)(index - 1);
	}

	public void AssignPrefsValue()
	{
	}

	public void checkForPackStatus()
	{
	}

	public void CheckPrevPackStars()
	{
	}

	public void BuyPack()
	{
	}

	public void createLevelLoadingScreen()
	{
	}

	public void EnableLevelSelectionScreen()
	{
	}

	public void gotoLevelGamePlay()
	{
	}

	public void replayagain()
	{
	}

	public void GoToNextLevel()
	{
	}

	public void gotoTimeGamePlay()
	{
	}

	public void LoadTimeGamePlay()
	{
	}

	public int getActualLevelIndexinLevelSelction()
	{
		return 0;
	}

	public int getLevelIndexToShowinLevelSelection()
	{
		return 0;
	}

	public int getBallsAvailableInLevelSelection()
	{
		return 0;
	}

	public int getBestScoreInLevel()
	{
		return 0;
	}

	public int GetStarAchievedValue()
	{
		return 0;
	}

	public Texture getStarsAchievedTexture(int levelIndex)
	{
		return null;
	}

	public int GetPlayCoinRequired()
	{
		return 0;
	}

	public int GetReplayCoinRequired()
	{
		return 0;
	}

	public int GetNextLevelPlayCoinRequird()
	{
		return 0;
	}

	public string getObjectiveforLevelSelction()
	{
		return string.Empty;
	}

	public string getObjectiveforPackSelection(int levelIndex)
	{
		return string.Empty;
	}

	public string getObjectiveInLevelLoadingScreen()
	{
		return string.Empty;
	}

	public string getObjectiveInGamePlayHUD()
	{
		return string.Empty;
	}

	public string getObjectiveInPauseScreen()
	{
		return string.Empty;
	}

	public int GetBombAvailableInLevelSelection()
	{
		return 0;
	}

	public int GetSplitterAvailableInLevelSelection()
	{
		return 0;
	}

	public int getBombAvailableToBuyInLevelSelection()
	{
		return 0;
	}

	public int getSplitterAvailableToBuyInLevelSelection()
	{
		return 0;
	}

	public void AddBombPowerUp()
	{
	}

	public void AddSplitterPowerUp()
	{
	}
}
