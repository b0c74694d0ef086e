/*
 * Drives a ship-and-street section of a level. On Start it caches the game manager, finds the ship
 * transform, arms a short surf-board timer and subscribes to the pause, resume, replay, next-level
 * and quit events. FixedUpdate polls that timer and raises the _createBoards delegate, and
 * CreateSurfBoards re-arms the timer with a one-second wait. Hit counters are exposed as
 * properties, ship box hits raise a rotation delegate, and cannon hits spawn cannons in a cycle.
 * Replay, next level and quit unsubscribe every handler and destroy the object.
 */
using UnityEngine;

public class SAStreetHandler : MonoBehaviour {
	public BonusObjectsCreator _sBonusObjectsCreator;
	public GameObject _gManTargetPrefab;
	public GameObject _ScoreText;
	public GameObject _BallText;
	/// <summary>
	/// These delegates are invoked without a null check, so other components must assign them
	/// before the matching calls run.
	/// </summary>
	public delegate void ResetEvents();
	public ResetEvents _createBoards;
	public ResetEvents _changeShipState;
	public ResetEvents _steeringWheelState;
	public ResetEvents _BonusRotationBoxRotationState;
	public ResetEvents _setRotionBoxBack;
	
	int _mCylinderCount=0;
	int _mMillFanCount=0;
	int _mCloud9Count=0;
	public GameObject _gCocoPrefab;
	
	public int BlastCylinderTotal=5;
	public int Cloud9Total=6;
	int mnAnchorHitCount=0;
	GameManager _sGameManager;
	public ScoreSeparator _scoreSeparator;
	public int MillFanTotal=4;
	int surfCount = 0;
	TimerCount SurfBoardDelayTimer = new TimerCount();
	public int shipBoxIndex = 0; 
	/// <summary>
	/// checkShipBoxIndex compares against this value, so the rotation delegate fires on the second
	/// box hit.
	/// </summary>
	int neededShipBoxCount = 2;
	public GameObject _gTreasureBox;
	public GameObject _CanonPrefab;
	public int CanonIndex= 0; 
	Transform gShipRef =null;
	
	#region
	
	
	public void Start()
	{
		
		_sGameManager=GameManager.instance;
		_sBonusObjectsCreator=_sGameManager._sBonusObjectsCreator;
		// The chained Find calls require the child path ShipAnimation/ship01/ship under this
		// object.
		gShipRef = transform.Find("ShipAnimation").Find("ship01").Find("ship");
		
		// The first board creation is scheduled 0.1 seconds after Start.
		SurfBoardDelayTimer.isTimerRunning = true;
		SurfBoardDelayTimer.StartTimerValue = Time.time;
		SurfBoardDelayTimer.TimerNeededValue = 0.1f;
		
		// Replay later removes these handlers with new delegate instances, which works because
		// delegates with the same target and method compare equal.
		EventManager.Pause += new EventManager.GameEvent(Pause);
		EventManager.Resume += new EventManager.GameEvent(Resume);
		EventManager.Replay += new EventManager.GameEvent(Replay);
		EventManager.GameNextLevel += new EventManager.GameEvent(Replay);
		EventManager.Quit += new EventManager.GameEvent(Replay);
		
		// Points the shared HUD at this level's ball and score text meshes.
		_sGameManager._LevelHudHandler._BallCountMesh= _BallText.GetComponent<TextMesh>();
		_sGameManager._LevelHudHandler._ScoreMesh=_ScoreText.GetComponent<TextMesh>();
		
	}
	
	void FixedUpdate()
	{
		if(SurfBoardDelayTimer.isTimerRunning == true)
		{
			// While the timer is marked running, each RunTimer call that returns false raises the
			// board-creation delegate.
			if(SurfBoardDelayTimer.RunTimer() == false)
			{
				createSurfBoardDummy(0);	
				
			}
			
		}	
	}
	
	
	public void createManTarget()
	{
		Instantiate(_gManTargetPrefab);
	}
	public int CylinderCountStatus
	{
		get
		{
			return _mCylinderCount;
		}
		set
		{
			_mCylinderCount=value;
		}
	}
	public int Cloud9CountStatus
	{
		get
		{
			return _mCloud9Count;
		}
		set
		{
			_mCloud9Count=value;
		}
	}
	public int MillFanCountStatus
	{
		get
		{
			return _mMillFanCount;
		}
		set
		{
			_mMillFanCount=value;
		}
	}
	
	public void FanChainCompletionBonus()
	{
		_sBonusObjectsCreator.createObject(new Vector3(-11,3,26),new Vector3(-11,6,26),new Vector3(0,-15,-90),BONUSAMOUNTTYPE._ScoreMultiplier,0);
		_sBonusObjectsCreator.createObject(new Vector3(-11,3,26),new Vector3(-11,14,26),new Vector3(0,-15,-90),BONUSAMOUNTTYPE._Add3Balls,0);
		
		_sBonusObjectsCreator.createObject(new Vector3(-7,3,27),new Vector3(-7,10,27),new Vector3(0,-15,-90),BONUSAMOUNTTYPE._ScoreMultiplier,0);
		_sBonusObjectsCreator.createObject(new Vector3(-15,3,25),new Vector3(-15,10,25),new Vector3(0,-15,-90),BONUSAMOUNTTYPE._Add3Balls,0);
	
	}
	
	public void CreateSurfBoards()
	{
		SurfBoardDelayTimer.isTimerRunning = true;
		SurfBoardDelayTimer.StartTimerValue = Time.time;
		SurfBoardDelayTimer.TimerNeededValue = 1.0f;
		
	}
	
	void createSurfBoardDummy(float delayTime)
	{
		_createBoards();
	}
	
	
	public int SurfCountStatus
	{
		get
		{
			return surfCount;
		}
		set
		{
			surfCount=value;
		}
	}
	public int AnchorCountStatus
	{
		get
		{
			return mnAnchorHitCount;
		}
		set
		{
			// This setter adds rather than assigns, so setting the property to 1 twice gives 2.
			mnAnchorHitCount+=value;
		}
	}
	
	public void checkShipBoxIndex()
	{
		shipBoxIndex++;
		_sGameManager.SmokeHitStatus = (1);
		// The test is for equality, so only the call that moves the index to exactly 2 fires the
		// delegate, and later hits pass over it.
		if(shipBoxIndex == neededShipBoxCount)
		{
			_BonusRotationBoxRotationState();
		}
	}
	
	public void createTreasureBox(Vector3 PositionToGenerate)
	{
		_sGameManager.SmokeHitStatus = (1);
		GameObject gTreasureShell = (GameObject)Instantiate(_gTreasureBox,PositionToGenerate,Quaternion.identity);
		_setRotionBoxBack();
	}
	
	
	public void ChangeCanonState()
	{
		CanonIndex++;
		GameObject gCanonTemp = Instantiate(_CanonPrefab) as GameObject;
		gCanonTemp.transform.parent = gShipRef.parent;
		// CanonIndex runs from 1 to 4 here, so targets 0 to 3 of the ship's handler are used in
		// turn. The ship needs at least four targets.
		gCanonTemp.GetComponent<ShipHandler>()._CanonTargets[0] = gShipRef.GetComponent<ShipHandler>()._CanonTargets[CanonIndex-1];
		gCanonTemp.GetComponent<ShipHandler>().shootCanonOfIndex();
		// After the fourth cannon the index wraps to 0, so the next call uses target 0 again.
		if(CanonIndex==4)
			CanonIndex=0;
	}
	#endregion
	
	#region EventListener Functions
	void Pause()
	{
		this.enabled = false;
	}
	
	void Resume()
	{
		this.enabled = true;
	}
	
	void Replay()
	{
		// Unsubscribing before Destroy keeps later events from reaching the destroyed component.
		EventManager.Pause -= new EventManager.GameEvent(Pause);
		EventManager.Resume -= new EventManager.GameEvent(Resume);
		EventManager.Replay -= new EventManager.GameEvent(Replay);
		EventManager.GameNextLevel -= new EventManager.GameEvent(Replay);
		EventManager.Quit -= new EventManager.GameEvent(Replay);
		Destroy(gameObject);
	}
	
	public void AnchorHitEvent()
	{
		// Clears the anchor hit total and sets the game manager's score status to 0.
		mnAnchorHitCount=0;
		_sGameManager.scoreStatus = 0;
	}
	#endregion
}

/// <summary>
/// Serializable so these fields can be edited in the Unity Inspector.
/// </summary>
[System.Serializable]
public class CanonTargets
{
	public Vector3 shootingPos;
	public Vector3 RestingPos;
	public int _CanonIndex =1;
	public bool shootCanon;
	public Vector3 _BonusGenerationPoint;
}
