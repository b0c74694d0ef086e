using UnityEngine;
using System.Collections;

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
	/// <summary>
	/// The street of each country, indexed like COUNTRY ("SAStreet", "WIStreet", "INDStreet").
	/// </summary>
	public GameObject[] _CountryPrefabs;
	public GameObject _BowlerPrefab;
	public GameObject _BatsmanPrefab;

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
	/// <summary>
	/// The level's score. Setting it adds the value times the score multiplier, so setting 0 adds
	/// nothing.
	/// </summary>
	public int scoreStatus
	{
		get
		{
			return miHits[(int)eHit.Score];
		}
		set
		{
			miHits[(int)eHit.Score] += value * miScoreMultiplier;
			updateLevelHud();
		}
	}
	public int currentScoreSucess;
	public int BatBonusScore;
	/// <summary>
	/// The score multiplier, 1 when a level starts. Setting it adds the value: a multiplier bonus
	/// sets 1.
	/// </summary>
	public int IncrementScoreMultiplier
	{
		get
		{
			return miScoreMultiplier;
		}
		set
		{
			miScoreMultiplier += value;
		}
	}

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

	/// <summary>
	/// What a level counts toward the level types' goals: the score, the score multiplier (from 1)
	/// and the hits. No prop reports clocks or arches, so those stay 0.
	/// </summary>
	enum eHit
	{
		Score, Anchor, AquaPlane, Barrel, Bill, Blimp, Bomb, Cablecar, Car, Cloud9, Coconut, Dhol,
		Gellato, Holi, Kites, Orlando1, Orlando2, AnyOrlando, Parachute, Pirate, Secondary, Smoke,
		Splitter, WindMill, ExtraBall, Multiplier, Clock, Arch, Count
	}

	private int[] miHits = new int[(int)eHit.Count];
	private int miScoreMultiplier = 1;
	private int miBallsInLevel;
	private int miBallsLeft;
	private bool mbPlaying;
	private bool mbPaused;
	private LevelsDetails mLevelDetails;
	private PlayerAnimControll mBatsman;
	private GameObject mRoundOffScreen;
	private Vector3 mvSwipeStart;
	private bool mbSwiping;
	private float mfProgressSum;
	private int miGoals;

	/// <summary>
	/// Screen pixels a drag must cover to swing the bat.
	/// </summary>
	private float mfMinSwipe = 50f;
	/// <summary>
	/// The z of the plane where a swipe's end is placed in the street.
	/// </summary>
	private float mfSwipeDepth = 25f;
	/// <summary>
	/// Height of a hit ball's arc above the bat, unless its target is higher.
	/// </summary>
	private float mfHitHeight = 3f;
	/// <summary>
	/// Frame rate under which the animations are boosted.
	/// </summary>
	private float mfBoostFps = 30f;
	/// <summary>
	/// Seconds the round-off screen shows before the level's result.
	/// </summary>
	private float mfRoundOffTime = 2f;

	/// <summary>
	/// Raises the state's event and opens or closes its screen. GameRunning has no event and
	/// changes nothing.
	/// </summary>
	public void UpdaatingGameStates(eGameStates state)
	{
		switch(state)
		{
		case eGameStates.GameStart:
			mbPlaying = true;
			EventManager.GameStartTrigger();
			break;
		case eGameStates.GamePaused:
			mbPaused = true;
			EventManager.GamePauseTrigger();
			_sGUIHandler._MainScreenManager.DisableInput();
			PopUpScreenManager.EnableInput();
			PopUpScreenManager.LoadScreen("PauseScreen");
			break;
		case eGameStates.GameResume:
			closePause();
			EventManager.GameResumeTrigger();
			break;
		case eGameStates.GameReplay:
			if(_GAMEMODE == GAMEMODE.TIMEBASED)
			{
				ResetTimeModeGamePlay();
				_sGUIHandler._MainScreenManager.LoadScreen("TimeAttackHUDScreen");
				break;
			}
			tearDown();
			EventManager.GameReplayTrigger();
			showLevelLoading("LevelLoadingScreenReplay");
			break;
		case eGameStates.GameNextLevel:
			tearDown();
			EventManager.GameNextLevelTrigger();
			showLevelLoading("LevelLoadingScreenNext");
			break;
		case eGameStates.GameQuit:
			// The level's end screens load the menu themselves.
			if(mbPaused)
			{
				_sGUIHandler._MainScreenManager.LoadScreen("MainScreen");
			}
			tearDown();
			EventManager.GameQuitTrigger();
			break;
		case eGameStates.GameTimeOver:
			// Timed play stops: the bowler and the batsman play their losing clip.
			if(_GAMEMODE == GAMEMODE.TIMEBASED)
			{
				mbPlaying = false;
				_sBowlerController.GameOverAnimation(0);
				mBatsman.GameOverAnimation(0);
			}
			EventManager.GameOverTrigger();
			break;
		case eGameStates.GameRoundOff:
			_sGUIHandler._MainScreenManager.DisableInput();
			PopUpScreenManager.LoadScreen("RoundOffScreen");
			mRoundOffScreen = PopUpScreenManager._CurrentScreen;
			break;
		}
	}

	/// <summary>
	/// While paused: the pause screen exits and the game's screens take input again.
	/// </summary>
	void closePause()
	{
		if(mbPaused)
		{
			mbPaused = false;
			PopUpScreenManager._CurrentScreen.GetComponent<GUIItemsManager>().State = eGUI_ITEMS_MANAGER_STATE.Exiting;
			PopUpScreenManager.DisableInput();
			_sGUIHandler._MainScreenManager.EnableInput();
		}
	}

	/// <summary>
	/// The street has no handler of its own in India, so it is removed here as well.
	/// </summary>
	void tearDown()
	{
		mbPlaying = false;
		closePause();
		Destroy(_instantiatedCountry);
	}

	void showLevelLoading(string pScreen)
	{
		_sGUIHandler.createBGState("open");
		_sGUIHandler._MainScreenManager.LoadScreen(pScreen);
	}

	/// <summary>
	/// Builds a level from its data: the country's street, the level prefab with its
	/// LevelsHandler, the bowler and the batsman. Balls, power-ups, score and goals start afresh;
	/// the tutorial is on for level 1.
	/// </summary>
	public void setUpLevel(LevelsDetails pDetails)
	{
		mLevelDetails = pDetails;
		miHits = new int[(int)eHit.Count];
		miScoreMultiplier = 1;
		miBallsInLevel = pDetails.BallsAvailable;
		miBallsLeft = miBallsInLevel;
		_BallThrownCount = 0;
		_ProgressionOfLevel = 0;
		BoolLevelAchievedChecked = true;
		SetPowerUpType = POWERUPTYPE.NOTHING;
		sPowerUpController.ePowerUpType = POWERUPTYPE.NOTHING;
		BombAvailableLevel = _sGUIHandler.GetBombAvailableInLevelSelection();
		SplitterAvailableLevel = _sGUIHandler.GetSplitterAvailableInLevelSelection();
		_IsTutorialEnabled = _sGUIHandler.LevelIndexStatus == 1;
		_IsTutorialCreated = false;
		_bswipedBat = false;
		mbSwiping = false;

		_instantiatedCountry = Instantiate(_CountryPrefabs[(int)_eCOUNTRY]) as GameObject;
		// A street without a handler brings its own board.
		LevelHudHandler lStreetHud = _instantiatedCountry.GetComponent<LevelHudHandler>();
		if(lStreetHud != null)
		{
			_LevelHudHandler._BallCountMesh = lStreetHud._BallCountMesh;
			_LevelHudHandler._ScoreMesh = lStreetHud._ScoreMesh;
		}
		createLevelHandler();
		_sBowlerController = (Instantiate(_BowlerPrefab) as GameObject).GetComponent<BowlerController>();
		mBatsman = (Instantiate(_BatsmanPrefab) as GameObject).GetComponent<PlayerAnimControll>();
		updateLevelHud();
	}

	/// <summary>
	/// During play a drag of at least mfMinSwipe pixels, begun in play, swings the bat unless a
	/// swing is on:
	/// _tswipeEndPos goes where the drag ends, at mfSwipeDepth along z, and the batsman plays the
	/// shot for the drag's direction (1 leftward, 3 rightward, 2 otherwise).
	/// </summary>
	void Update()
	{
		if(!mbPlaying || mbPaused)
			return;
		InputHandler lInput = GetComponent<InputHandler>();
		if(lInput.isTouchBegan())
		{
			mbSwiping = true;
			mvSwipeStart = lInput.touchPositions();
		}
		else if(lInput.isTouchEnded() && mbSwiping)
		{
			mbSwiping = false;
			Vector3 lEnd = lInput.touchPositions();
			Vector3 lDrag = lEnd - mvSwipeStart;
			if(!_bswipedBat && lDrag.magnitude >= mfMinSwipe)
			{
				_bswipedBat = true;
				Ray lRay = Camera.main.ScreenPointToRay(lEnd);
				_tswipeEndPos.position = lRay.origin + lRay.direction * ((mfSwipeDepth - lRay.origin.z) / lRay.direction.z);
				int lShot = 2;
				if(lDrag.x < -Mathf.Abs(lDrag.y))
					lShot = 1;
				else if(lDrag.x > Mathf.Abs(lDrag.y))
					lShot = 3;
				mBatsman.playHittingAnimation(lShot);
			}
		}
	}

	/// <summary>
	/// While a level is played: takes in the hits the props report, works out the progress and,
	/// once no ball is in play, ends the level when its goals are reached or no ball is left.
	/// </summary>
	void FixedUpdate()
	{
		if(!mbPlaying || mbPaused)
			return;
		takeHit(ref AnchorhitStatus, eHit.Anchor);
		takeHit(ref AquaPlanehitStatus, eHit.AquaPlane);
		takeHit(ref BarrelhitStatus, eHit.Barrel);
		takeHit(ref BillhitStatus, eHit.Bill);
		takeHit(ref BlimphitStatus, eHit.Blimp);
		takeHit(ref BombHitStatus, eHit.Bomb);
		takeHit(ref CablecarhitStatus, eHit.Cablecar);
		takeHit(ref CarhitStatus, eHit.Car);
		takeHit(ref Cloud9hitStatus, eHit.Cloud9);
		takeHit(ref CoconuthitStatus, eHit.Coconut);
		takeHit(ref DholParachutehitStatus, eHit.Dhol);
		takeHit(ref GellatoChainhitStatus, eHit.Gellato);
		takeHit(ref HoliHitStatus, eHit.Holi);
		takeHit(ref KitesHitStatus, eHit.Kites);
		takeHit(ref Orlando1ChainhitStatus, eHit.Orlando1);
		takeHit(ref Orlando2ChainhitStatus, eHit.Orlando2);
		takeHit(ref ParachutehitStatus, eHit.Parachute);
		takeHit(ref PiratehitStatus, eHit.Pirate);
		takeHit(ref SecondaaryObjHitStatus, eHit.Secondary);
		takeHit(ref SmokeHitStatus, eHit.Smoke);
		takeHit(ref SplitterhitStatus, eHit.Splitter);
		takeHit(ref WindMillhitStatus, eHit.WindMill);
		miHits[(int)eHit.AnyOrlando] = miHits[(int)eHit.Orlando1] + miHits[(int)eHit.Orlando2];
		miHits[(int)eHit.Multiplier] = miScoreMultiplier;
		// Timed play has no goals and no ball limit: it goes on until the time is up.
		if(_GAMEMODE == GAMEMODE.TIMEBASED)
		{
			_TimeModeController.CountTime();
			return;
		}
		updateProgress();
		if(_ProgressionOfLevel >= 100)
			BoolLevelAchievedChecked = false;
		if((!BoolLevelAchievedChecked || miBallsLeft <= 0) && GameObject.Find("BallTest(Clone)") == null)
			endLevel();
	}

	void takeHit(ref int pStatus, eHit pHit)
	{
		miHits[(int)pHit] += pStatus;
		pStatus = 0;
	}

	/// <summary>
	/// _ProgressionOfLevel is the mean, in whole percent, of the level type's goals, each met at
	/// most fully; a goal of 0 counts as met.
	/// </summary>
	void updateProgress()
	{
		LevelsDetails d = mLevelDetails;
		mfProgressSum = 0;
		miGoals = 0;
		switch(d.eLevelTypeTarget)
		{
		case LevelsDetails.eLevelType.Scorebased: goal(eHit.Score, d.ScoreToAchieveLevel); break;
		case LevelsDetails.eLevelType.ClockBased: goal(eHit.Clock, d.ClockToAchieveLevel); break;
		case LevelsDetails.eLevelType.Orlando1ChainBased: goal(eHit.Orlando1, d.Orland1ToAchieveLevel); break;
		case LevelsDetails.eLevelType.Orlando2ChainBased: goal(eHit.Orlando2, d.Orland2ToAchieveLevel); break;
		case LevelsDetails.eLevelType.GellatoChainBased: goal(eHit.Gellato, d.GellateToAchieveLevel); break;
		case LevelsDetails.eLevelType.BlimpBased: goal(eHit.Blimp, d.BlimpToAchieveLevel); break;
		case LevelsDetails.eLevelType.ArchChainBased: goal(eHit.Arch, d.ArchidChainToAchieveLevel); break;
		case LevelsDetails.eLevelType.CablecarBased: goal(eHit.Cablecar, d.CableCarToAchieveLevel); break;
		case LevelsDetails.eLevelType.BillBoard: goal(eHit.Bill, d.BillBoardToAchieveLevel); break;
		case LevelsDetails.eLevelType.CarBased: goal(eHit.Car, d.CarToAchieveLevel); break;
		case LevelsDetails.eLevelType.BombAndScoreBased: goal(eHit.Bomb, d.BombToAchieveLevel); goal(eHit.Score, d.ScoreToAchieveLevel); break;
		case LevelsDetails.eLevelType.SplitterAndExtraBall: goal(eHit.Splitter, d.SplitterToAchieveLevel); goal(eHit.ExtraBall, d.ExtraBallToAchieveLevel); break;
		case LevelsDetails.eLevelType.MultiplierBased: goal(eHit.Multiplier, d.MultiplierToAchieveLevel); break;
		case LevelsDetails.eLevelType.PirateChainAndAquaPlaneBased: goal(eHit.Pirate, d.PirateChainToAchieveLevel); goal(eHit.AquaPlane, d.AquaPlaneToAchieveLevel); break;
		case LevelsDetails.eLevelType.AnchorAndHitBarrelBased: goal(eHit.Anchor, d.AnchorToAchieveLevel); goal(eHit.Barrel, d.BarrelToAchieveLevel); break;
		case LevelsDetails.eLevelType.ParachuteBased: goal(eHit.Parachute, d.ParachuteToAchieveLevel); break;
		case LevelsDetails.eLevelType.Cloud9windMillCoconutBased: goal(eHit.Cloud9, d.Cloud9ToAchieveLevel); goal(eHit.WindMill, d.WindmillToAchieveLevel); goal(eHit.Coconut, d.CoconutToAchieveLevel); break;
		case LevelsDetails.eLevelType.Complete3TypesChain: goal(eHit.Orlando1, d.Orland1ToAchieveLevel); goal(eHit.Orlando2, d.Orland2ToAchieveLevel); goal(eHit.Gellato, d.GellateToAchieveLevel); break;
		case LevelsDetails.eLevelType.OrlandoAndGelatoBased: goal(eHit.AnyOrlando, d.Orland1ToAchieveLevel); goal(eHit.Gellato, d.GellateToAchieveLevel); break;
		case LevelsDetails.eLevelType.BlimpAndScoredBased: goal(eHit.Blimp, d.BlimpToAchieveLevel); goal(eHit.Score, d.ScoreToAchieveLevel); break;
		case LevelsDetails.eLevelType.SmokePiepeBased: goal(eHit.Smoke, d.SmokeToAchieveLevel); break;
		case LevelsDetails.eLevelType.BothOrlandoBased: goal(eHit.Orlando1, d.Orland1ToAchieveLevel); goal(eHit.Orlando2, d.Orland2ToAchieveLevel); break;
		case LevelsDetails.eLevelType.ParachuteDholBased: goal(eHit.Dhol, d.ParachuteDholToAchieveLevel); break;
		// India's trains, wheels, boards and the like are its secondary bonus objects.
		case LevelsDetails.eLevelType.TrainBased: goal(eHit.Secondary, d.TrainToAchieveLevel); break;
		case LevelsDetails.eLevelType.ColombusBased: goal(eHit.Secondary, d.ColombusToAchieveLevel); break;
		case LevelsDetails.eLevelType.PaniPooriBased: goal(eHit.Secondary, d.PaniPooriToAchieveLevel); break;
		case LevelsDetails.eLevelType.WelcomeBoardBased: goal(eHit.Secondary, d.WelcomeBoardToachieveLevel); break;
		case LevelsDetails.eLevelType.GaintWheelBased: goal(eHit.Secondary, d.GaintWheelToAchieveLevel); break;
		case LevelsDetails.eLevelType.SecondaryBonusObjBased: goal(eHit.Secondary, d.SecondaryBonusObjToAchieveLevel); break;
		case LevelsDetails.eLevelType.PaniPooriWelcomeBoardBased: goal(eHit.Secondary, d.PaniPooriToAchieveLevel); goal(eHit.Secondary, d.WelcomeBoardToachieveLevel); break;
		case LevelsDetails.eLevelType.GaintColoumbBased: goal(eHit.Secondary, d.GaintWheelToAchieveLevel); goal(eHit.Secondary, d.ColombusToAchieveLevel); break;
		case LevelsDetails.eLevelType.KitesBased: goal(eHit.Kites, d.KitesToachieveLevel); break;
		case LevelsDetails.eLevelType.PirateAquaCloud9WindmillBased: goal(eHit.Pirate, d.PirateChainToAchieveLevel); goal(eHit.AquaPlane, d.AquaPlaneToAchieveLevel); goal(eHit.Cloud9, d.Cloud9ToAchieveLevel); goal(eHit.WindMill, d.WindmillToAchieveLevel); break;
		case LevelsDetails.eLevelType.AnchoreAndParachuteBased: goal(eHit.Anchor, d.AnchorToAchieveLevel); goal(eHit.Parachute, d.ParachuteToAchieveLevel); break;
		case LevelsDetails.eLevelType.BarrelBillPirateAnchorBased: goal(eHit.Barrel, d.BarrelToAchieveLevel); goal(eHit.Bill, d.BillBoardToAchieveLevel); goal(eHit.Pirate, d.PirateChainToAchieveLevel); goal(eHit.Anchor, d.AnchorToAchieveLevel); break;
		case LevelsDetails.eLevelType.ParachuteAndScore: goal(eHit.Parachute, d.ParachuteToAchieveLevel); goal(eHit.Score, d.ScoreToAchieveLevel); break;
		case LevelsDetails.eLevelType.GellatoArchClockbased: goal(eHit.Gellato, d.GellateToAchieveLevel); goal(eHit.Arch, d.ArchidChainToAchieveLevel); goal(eHit.Clock, d.ClockToAchieveLevel); break;
		case LevelsDetails.eLevelType.CarClockBillAnyOrlandoBased: goal(eHit.Car, d.CarToAchieveLevel); goal(eHit.Clock, d.ClockToAchieveLevel); goal(eHit.Bill, d.BillBoardToAchieveLevel); goal(eHit.AnyOrlando, d.Orland1ToAchieveLevel); break;
		case LevelsDetails.eLevelType.AnyOrlandoBased: goal(eHit.AnyOrlando, d.Orland1ToAchieveLevel); break;
		case LevelsDetails.eLevelType.ClockAndBillBased: goal(eHit.Clock, d.ClockToAchieveLevel); goal(eHit.Bill, d.BillBoardToAchieveLevel); break;
		case LevelsDetails.eLevelType.KiteTrainBased: goal(eHit.Kites, d.KitesToachieveLevel); goal(eHit.Secondary, d.TrainToAchieveLevel); break;
		case LevelsDetails.eLevelType.HoardingPanPooriExtraBall: goal(eHit.Secondary, d.HoardingToAchieveLevel); goal(eHit.Secondary, d.PaniPooriToAchieveLevel); goal(eHit.ExtraBall, d.ExtraBallToAchieveLevel); break;
		case LevelsDetails.eLevelType.TrainPaniPooriWelcomeBased: goal(eHit.Secondary, d.TrainToAchieveLevel); goal(eHit.Secondary, d.PaniPooriToAchieveLevel); goal(eHit.Secondary, d.WelcomeBoardToachieveLevel); break;
		case LevelsDetails.eLevelType.KitesHoliParachuteDholBased: goal(eHit.Kites, d.KitesToachieveLevel); goal(eHit.Holi, d.HoliToAchieveLevel); goal(eHit.Parachute, d.ParachuteToAchieveLevel); goal(eHit.Dhol, d.ParachuteDholToAchieveLevel); break;
		case LevelsDetails.eLevelType.GaintWheelChopperBallonbased: goal(eHit.Secondary, d.GaintWheelToAchieveLevel); goal(eHit.Secondary, d.ChopperToAchieveLevel); goal(eHit.Secondary, d.BallonsToAchieveLevel); break;
		case LevelsDetails.eLevelType.KitesExtraBallbased: goal(eHit.Kites, d.KitesToachieveLevel); goal(eHit.ExtraBall, d.ExtraBallToAchieveLevel); break;
		case LevelsDetails.eLevelType.ColombusKitesChopperbased: goal(eHit.Secondary, d.ColombusToAchieveLevel); goal(eHit.Kites, d.KitesToachieveLevel); goal(eHit.Secondary, d.ChopperToAchieveLevel); break;
		case LevelsDetails.eLevelType.PaniPooriWelcomeHoardingMultiplierBased: goal(eHit.Secondary, d.PaniPooriToAchieveLevel); goal(eHit.Secondary, d.WelcomeBoardToachieveLevel); goal(eHit.Secondary, d.HoardingToAchieveLevel); goal(eHit.Multiplier, d.MultiplierToAchieveLevel); break;
		case LevelsDetails.eLevelType.AnyOrlandoAndGelatoBased: goal(eHit.AnyOrlando, d.Orland1ToAchieveLevel); goal(eHit.Gellato, d.GellateToAchieveLevel); break;
		}
		_ProgressionOfLevel = miGoals == 0 ? 0 : Mathf.FloorToInt(mfProgressSum / miGoals);
	}

	void goal(eHit pHit, int pTarget)
	{
		miGoals++;
		mfProgressSum += pTarget > 0 ? Mathf.Min(100f, 100f * miHits[(int)pHit] / pTarget) : 100f;
	}

	/// <summary>
	/// Bowler and batsman play their winning or losing clip, a won level's result is worked out,
	/// and the round-off screen shows before the success or fail screen.
	/// </summary>
	void endLevel()
	{
		mbPlaying = false;
		int lWon = BoolLevelAchievedChecked ? 0 : 1;
		_sBowlerController.GameOverAnimation(lWon);
		mBatsman.GameOverAnimation(lWon);
		if(lWon == 1)
		{
			levelWon();
		}
		UpdaatingGameStates(eGameStates.GameRoundOff);
		StartCoroutine(showLevelResult(lWon == 1 ? "LevelCompletedScreenSucess" : "LevelCompletedScreenFail"));
	}

	IEnumerator showLevelResult(string pScreen)
	{
		yield return new WaitForSeconds(mfRoundOffTime);
		mRoundOffScreen.GetComponent<GUIItemsManager>().State = eGUI_ITEMS_MANAGER_STATE.Exiting;
		_sGUIHandler._MainScreenManager.LoadScreen(pScreen);
	}

	/// <summary>
	/// The bat adds its ScorePercentage of the score.
	/// </summary>
	void levelWon()
	{
		currentScoreSucess = scoreStatus;
		BatBonusScore = currentScoreSucess * scrPlayerManager.BatScorePercentage / 100;
		_sGUIHandler.setLevelResult(currentScoreSucess + BatBonusScore);
	}

	/// <summary>
	/// Extra balls from a bonus.
	/// </summary>
	public void AddBall(int count)
	{
		miBallsInLevel += count;
		miHits[(int)eHit.ExtraBall]++;
		RemainingBallCalculation();
	}

	/// <summary>
	/// Balls left: the level's balls and the extra ones, less those thrown.
	/// </summary>
	public void RemainingBallCalculation()
	{
		miBallsLeft = miBallsInLevel - _BallThrownCount;
		updateLevelHud();
	}

	/// <summary>
	/// The street's board shows the balls left and the score.
	/// </summary>
	void updateLevelHud()
	{
		if(_LevelHudHandler._BallCountMesh != null)
		{
			_LevelHudHandler._BallCountMesh.text = "" + (_GAMEMODE == GAMEMODE.TIMEBASED ? _TimeModeController._BallsHit : miBallsLeft);
			_LevelHudHandler._ScoreMesh.text = "" + scoreStatus;
		}
	}

	/// <summary>
	/// The bat met the ball. A swiped ball flies to _tswipeEndPos, or splits there with the
	/// splitter, whose balls then score as plain ones; an unswiped ball goes on past. The next ball
	/// has no power-up unless one is chosen again.
	/// </summary>
	public void hitBall()
	{
		if(!_bswipedBat)
			return;
		_TimeModeController._BallsHit++;
		updateLevelHud();
		Transform lBall = _sBowlerController._gBall.transform;
		lBall.GetComponent<BallScriptTest>().HittedByBat();
		if(sPowerUpController.ePowerUpType == POWERUPTYPE.SPLITTER)
		{
			sPowerUpController.SPLITTERPOWER(lBall, _tswipeEndPos);
			sPowerUpController.ePowerUpType = POWERUPTYPE.NOTHING;
		}
		else
		{
			// The speed first: it turns the ball to face its way.
			float lSpeed = ProjectileVelocity.InitialVelocity(_tswipeEndPos.position, lBall, mfHitHeight);
			lBall.rigidbody.velocity = lBall.forward * lSpeed;
		}
		SetPowerUpType = POWERUPTYPE.NOTHING;
	}

	/// <summary>
	/// The score multiplier; asking for it changes nothing.
	/// </summary>
	public int GetScoreMultiplier()
	{
		return IncrementScoreMultiplier;
	}

	/// <summary>
	/// The next ball bowled carries this power-up. Choosing a bomb or a splitter uses one of the
	/// level's and shows its name on the power-up screen.
	/// </summary>
	public void SettingNextBallPowerUp(POWERUPTYPE type)
	{
		SetPowerUpType = type;
		if(type == POWERUPTYPE.NOTHING)
			return;
		if(type == POWERUPTYPE.BOMB)
		{
			BombAvailableLevel--;
			PowerUpTypeText = "BOMB";
		}
		else
		{
			SplitterAvailableLevel--;
			PowerUpTypeText = "SPLITTER";
		}
		PopUpScreenManager.LoadScreen("PowerUpTypeScreen");
	}

	/// <summary>
	/// A fresh timed game: what is left of the last game goes, the level GUIHandler.LevelIndexStatus
	/// is built again without its tutorial, the full time is on, no ball is hit yet, and play starts.
	/// </summary>
	public void ResetTimeModeGamePlay()
	{
		tearDown();
		EventManager.GameReplayTrigger();
		_sGUIHandler.replayagain();
		_IsTutorialEnabled = false;
		_TimeModeController._BallsHit = 0;
		_TimeModeController.SetTimeLeft(_TimeModeController.TotalTimeAvailable);
		StartCoroutine(startTimedPlay());
	}

	/// <summary>
	/// The timed game that ran out goes on for timeToAdd seconds with its score and balls: the
	/// bowler and the bonuses go on and the level's sets of collectables start again.
	/// </summary>
	public void addedTimeResetTimeMode(float timeToAdd)
	{
		_TimeModeController.SetTimeLeft(timeToAdd);
		_sBowlerController.enabled = true;
		_sBonusObjectsCreator.enabled = true;
		createLevelHandler();
		StartCoroutine(startTimedPlay());
	}

	/// <summary>
	/// The level's prefab with its LevelsHandler, which brings the level's sets of collectables.
	/// </summary>
	void createLevelHandler()
	{
		sLevelHandler = (Instantiate(mLevelDetails._LevelPrefab) as GameObject).GetComponent<LevelsHandler>();
		sLevelHandler._CurrentLevelDetails = mLevelDetails;
		sLevelHandler.LevelIndexStatus = _sGUIHandler.LevelIndexStatus;
	}

	/// <summary>
	/// The game starts a frame later, once the new level objects have started and take the event.
	/// </summary>
	IEnumerator startTimedPlay()
	{
		yield return null;
		UpdaatingGameStates(eGameStates.GameStart);
	}

	/// <summary>
	/// Under mfBoostFps the animations of the bowler, the batsman and the balls are sped up.
	/// </summary>
	public void checkForFps()
	{
		DoBoostAnimations = GetComponent<FPS>().fps < mfBoostFps;
		_sBowlerController.AnimationBoosting();
		mBatsman.AnimationBoosting();
	}

	/// <summary>
	/// Asks the player to rate the game.
	/// </summary>
	public void RateApp()
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Rate_App, string.Empty, null);
	}
}