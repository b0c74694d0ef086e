using UnityEngine;

/// <summary>
/// The game's central object: it holds the level's state and the links to the other managers,
/// which reach it through GameManager.instance. The InputHandler sits on the same object.
/// </summary>
public class GameManager : MonoBehaviour
{
	/// <summary>
	/// The GameManager of the loaded scene, set in Awake.
	/// </summary>
	public static GameManager instance;

	// Links to the other managers.
	public GUIHandler _sGUIHandler;
	public PlayerManager scrPlayerManager;
	public DataSaveDevice _scrDataSaveDevice;
	public BowlerController _sBowlerController;
	public BonusObjectsCreator _sBonusObjectsCreator;
	public PowerUpController sPowerUpController;
	public LevelsHandler sLevelHandler;
	public TimeBasedChallengeManager _TimeModeController;
	public LevelHudHandler _LevelHudHandler;
	public ScreenManager PopUpScreenManager;
	public GameObject _instantiatedCountry;
	public Transform _tswipeEndPos;

	// Mode, country and level state.
	public GAMEMODE _GAMEMODE;
	public COUNTRY _eCOUNTRY;
	/// <summary>
	/// Indexed like COUNTRY.
	/// </summary>
	public CountryStatus[] _CountryStatus;
	public float _ProgressionOfLevel;
	public int _BallThrownCount;
	public bool _bswipedBat;
	public bool _IsTutorialEnabled;
	public bool _IsTutorialCreated;
	public bool DoBoostAnimations;
	public bool BoolLevelAchievedChecked;
	public int scoreStatus;
	public int currentScoreSucess;
	public int BatBonusScore;
	public int IncrementScoreMultiplier;

	// Power-ups.
	public POWERUPTYPE SetPowerUpType;
	public string PowerUpTypeText;
	public int BombAvailableLevel;
	public int SplitterAvailableLevel;

	// Hits on the scoring objects, set by their handlers.
	public int AnchorhitStatus;
	public int AquaPlanehitStatus;
	public int BarrelhitStatus;
	public int BillhitStatus;
	public int BlimphitStatus;
	public int BombHitStatus;
	public int CablecarhitStatus;
	public int CarhitStatus;
	public int Cloud9hitStatus;
	public int CoconuthitStatus;
	public int DholParachutehitStatus;
	public int GellatoChainhitStatus;
	public int HoliHitStatus;
	public int KitesHitStatus;
	public int Orlando1ChainhitStatus;
	public int Orlando2ChainhitStatus;
	public int ParachutehitStatus;
	public int PiratehitStatus;
	public int SecondaaryObjHitStatus;
	public int SmokeHitStatus;
	public int SplitterhitStatus;
	public int WindMillhitStatus;

	/// <summary>
	/// The GUIHandler sits on the main camera; the other managers sit on this object.
	/// </summary>
	void Awake()
	{
		instance = this;
		_sGUIHandler = Camera.main.GetComponent<GUIHandler>();
	}

	public void UpdaatingGameStates(eGameStates state)
	{
	}

	public void AddBall(int count)
	{
	}

	public void RemainingBallCalculation()
	{
	}

	public void hitBall()
	{
	}

	public void GetScoreMultiplier()
	{
	}

	public void SettingNextBallPowerUp(POWERUPTYPE type)
	{
	}

	public void ResetTimeModeGamePlay()
	{
	}

	public void addedTimeResetTimeMode(float timeToAdd)
	{
	}

	public void checkForFps()
	{
	}

	public void RateApp()
	{
	}
}
