/*
 * Serializable per-level configuration edited in the Unity inspector: identifiers, objective texts
 * and prefabs, ball and power-up counts, per-object targets, star score thresholds, the level
 * type, tutorial settings and lock status.
 */
using UnityEngine;

[System.Serializable()]
public class LevelsDetails
{
	/// <summary>
	/// Values are explicit from 0 to 48; Unity serializes enums as their integer value, so
	/// renumbering or reusing a value silently changes what saved levels load as.
	/// </summary>
	public enum eLevelType
	{
		Scorebased = 0,
		ClockBased = 1,
		Orlando1ChainBased = 2,
		Orlando2ChainBased = 3,
		GellatoChainBased =4,
		BlimpBased=5,
		ArchChainBased=6,
		CablecarBased=7,
		BillBoard=8,
		CarBased=9,
		BombAndScoreBased=10,
		SplitterAndExtraBall=11,
		MultiplierBased=12,
		PirateChainAndAquaPlaneBased=13,
		AnchorAndHitBarrelBased=14,
		ParachuteBased = 15,
		Cloud9windMillCoconutBased = 16,
	     Complete3TypesChain = 17,
	     OrlandoAndGelatoBased = 18,
	     BlimpAndScoredBased = 19,
		SmokePiepeBased = 20,
		BothOrlandoBased = 21,
		ParachuteDholBased = 22,
		TrainBased = 23,

		ColombusBased = 24,
		PaniPooriBased = 25,
		WelcomeBoardBased=26,
		GaintWheelBased=27,
		SecondaryBonusObjBased=28,
		PaniPooriWelcomeBoardBased=29,
		GaintColoumbBased=30,
		KitesBased=31,
		PirateAquaCloud9WindmillBased = 32,
		AnchoreAndParachuteBased = 33,
		BarrelBillPirateAnchorBased = 34,
		ParachuteAndScore = 35,
		GellatoArchClockbased = 36,
		CarClockBillAnyOrlandoBased = 37,
		AnyOrlandoBased = 38,
		ClockAndBillBased = 39,
		KiteTrainBased = 40,
		HoardingPanPooriExtraBall = 41,
		TrainPaniPooriWelcomeBased = 42,
		KitesHoliParachuteDholBased = 43,
		GaintWheelChopperBallonbased = 44,
		KitesExtraBallbased = 45,
		ColombusKitesChopperbased = 46,
		PaniPooriWelcomeHoardingMultiplierBased = 47,
		AnyOrlandoAndGelatoBased = 48,

	}
	/// <summary>
	/// Display number kept separate from LevelIndex, so the two may differ.
	/// </summary>
	public int LevelIndex;
	public int LevelIndexToShowInLevelLoading;
	public string _objectiveTobeShownInPackSelection;
	public string _objectiveTobeShownInLevelLoading;
	public string _objToBeShownInHUD;
	public GameObject _ObjectiveInPackSelection;
	public GameObject _objectiveInLevelLoading;
	public GameObject _LevelBGWithStar;
	public int BallsAvailable ;
	public int SplitterPowerUp;
	public int BombPowerUp;
	public int BombPowerUpToAdd;
	public int SplitterPowerUpToAdd;
	public int BestScoreCurrentLevel;
	public int ScoreToAchieveLevel;
	/// <summary>
	/// The per-object targets below are plain ints defaulting to 0; which of them matter depends on
	/// eLevelTypeTarget.
	/// </summary>
	public int ClockToAchieveLevel;
	public int Orland1ToAchieveLevel;
	public int Orland2ToAchieveLevel;
	public int GellateToAchieveLevel;
	public int BlimpToAchieveLevel;
	public int ArchidChainToAchieveLevel;
	public int CableCarToAchieveLevel;
	public int BillBoardToAchieveLevel;
	public int CarToAchieveLevel;
	public int MultiplierToAchieveLevel;
	public int BombToAchieveLevel;
	public int ParachuteToAchieveLevel;
	public int PirateChainToAchieveLevel;
	public int AquaPlaneToAchieveLevel;
	public int SplitterToAchieveLevel;
	public int ExtraBallToAchieveLevel;
	public int Cloud9ToAchieveLevel;
	public int WindmillToAchieveLevel;
	public int CoconutToAchieveLevel;
	public int AnchorToAchieveLevel;
	public int BarrelToAchieveLevel;
	public int SmokeToAchieveLevel;
	/// <summary>
	/// Three independent thresholds; nothing here enforces that 3-star exceeds 2-star exceeds
	/// 1-star.
	/// </summary>
	public int ScoreTOAchieve3Star ;
	public int ScoreToAchieve2Star ;
	public int ScoreToAchieve1Star;
	public int StarAchieved;
	public int ParachuteDholToAchieveLevel;
	public int TrainToAchieveLevel;
	public int ColombusToAchieveLevel;
	public int WelcomeBoardToachieveLevel;
	public int GaintWheelToAchieveLevel;
	public int SecondaryBonusObjToAchieveLevel;
	public int KitesToachieveLevel;
	public int PaniPooriToAchieveLevel;
	public int HoardingToAchieveLevel;
	public int ChopperToAchieveLevel;
	public int BallonsToAchieveLevel;
	public int HoliToAchieveLevel;
	public bool setobjectiveInPackSelection;
	public bool setObjectiveinLevelLoading;
	/// <summary>
	/// Defaults to Scorebased, the member with value 0, when left unset.
	/// </summary>
	public eLevelType eLevelTypeTarget;
	public Texture StarAchievedTexture;
	public GameObject _LevelPrefab;
	/// <summary>
	/// Pairs with _TutorialValues, which holds the tutorial data for this level.
	/// </summary>
	public bool _CreateTutorial;
	public TutorialValues _TutorialValues;
	public enum eStatus
	{
		locked,Achieved
	}
	/// <summary>
	/// Defaults to locked, the first member, when left unset.
	/// </summary>
	public eStatus eStatusType;

}
