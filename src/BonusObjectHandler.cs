/*
 * Drives one collectable bonus object: it takes its look and score from a BONUSELEMENTS set,
 * animates itself each physics step according to its ObjType and _objectsState, grants a reward
 * when a ball hits it, and removes its parent object when a timer ends or it is collected. Start
 * subscribes to the EventManager events and starts per-type coroutines. FixedUpdate moves each
 * type from _initialisedState to _scoringState, then into a destroying phase driven by
 * LifeTimeTimer and DestroyingTimer. Outside callers use setLifeTime and setSpeed to set those
 * durations. CollidedThis acts once per object, updates GameManager counters and flags, and shows
 * score text; removal goes through Replay, which unsubscribes and destroys the parent.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// bonus object handler.
/// </summary>
public class BonusObjectHandler : ScoringObjectsUtiliser {

	/// <summary>
	/// The type of the object.
	/// </summary>
	public ObjType _eObjType;

	/// <summary>
	/// The target position where this prefab need to go once it is created.
	/// the speed is defined in _movingSpeed
	/// </summary>
	public Vector3 _targetPos;

	/// <summary>
	/// The properties of the thispowerupscript.
	/// </summary>
	public BONUSPROPERTIES _cBONUSPROPERTIES;

	/// <summary>
	/// The type of the secondary bonus animation.
	/// only used with "SecondaryBonusAnimType = SecondBonusObjects".
	/// </summary>
	public eSecondaryBonusAnimType _SecondaryBonusAnimType;

	/// <summary>
	/// The dull material.
	/// </summary>
	public Material _dullMaterial;

	/// <summary>
	/// The normal material.
	/// </summary>
	public Material _normalMaterial;

	/// <summary>
	/// The speed to animate for secondary objects.
	/// only used when "_SecondaryBonusAnimType" value is set to "MovingDown", or "MovingUp" or "Rotating".
	/// </summary>
	public float _SpeedToAnimateForSecondaryObjects;

	/// <summary>
	/// Units per second for the flight to _targetPos; bobbing uses a fifth of it. setSpeed
	/// overwrites it.
	/// </summary>
	private float _movingSpeed = 15f;
	/// <summary>
	/// Seconds an object stays in its scoring phase before the destroying phase; set by setLifeTime
	/// or zeroed by setSpeed.
	/// </summary>
	private float mLifeTime =7f;
	/// <summary>
	/// Seconds the DestroyingTimer runs (while blinking) before the object is removed.
	/// </summary>
	private float _fdestroyingTime = 4f;
	/// <summary>
	/// Either 1 or -1, flipped by changeDir to reverse the bobbing direction.
	/// </summary>
	private int _dirTomove = 1;
	/// <summary>
	/// Scale units per second for the LEVELBASED grow-in; mSpeedToRotate is its spin in degrees per
	/// second.
	/// </summary>
	private float mSpeedToScale = 2f;
	private float mSpeedToRotate = 4000f;

	/// <summary>
	/// Turned on only by setSpeed, to spin assignment objects while they fly.
	/// </summary>
	private bool _bRotateThis = false;
	/// <summary>
	/// Its parity picks the dull or the normal material in the blink coroutines.
	/// </summary>
	private int _countIndex;

	private GameManager sGameManager;


	/// <summary>
	/// Scratch vector filled with Set for positions and scales; Temp_Target_Pos also holds euler
	/// angles in the Rotating case.
	/// </summary>
	Vector3 mvTempPos = new Vector3(0f,0f,0f);
	private Vector3 Temp_Target_Pos;
	/// <summary>
	/// Once-only guard for CollidedThis.
	/// </summary>
	private bool mbIsCollidedThis;
	private Transform mytransform;
	private LevelsHandler sLevelsHandler;
	private TimerCount LifeTimeTimer,DestroyingTimer;

	/// <summary>
	/// starting prps.  
	/// </summary>
	void Start()
	{

		// Caches the singleton and this transform; every later step in Start and FixedUpdate reads
		// them.
		sGameManager = GameManager.instance;

		mytransform = transform;

		// Replay is hooked to the Replay, GameOver and Quit events, so any of them tears the
		// object down.
		EventManager.Pause +=new EventManager.GameEvent(Pause);
		EventManager.Resume +=new EventManager.GameEvent(Resume);
		EventManager.Replay +=new EventManager.GameEvent(Replay);
		EventManager.GameOver +=new EventManager.GameEvent(Replay);
		EventManager.Quit +=new EventManager.GameEvent(Replay);

		// tParentTransform is used only by LEVELBASED, and setIniatialConditions below needs it
		// already set.
		if(_eObjType !=ObjType._attached)
		{
			tParentTransform = mytransform.parent;
		}

		// Keeps a creator assigned from outside and falls back to the GameManager's otherwise;
		// CollidedThis and getRandomScore need it.
		if( _sBonusObjectCreator == null )
		{
			_sBonusObjectCreator = sGameManager._sBonusObjectsCreator;
		}

		sPowerUpController = sGameManager.sPowerUpController;
		sLevelsHandler = sGameManager.sLevelHandler;

		// Reads _cBONUSPROPERTIES._CurElements, so that set must be assigned before Start.
		setProperties();

		// LifeTimeTimer is created here only for ASSIGNMENTOBJECT and stays idle until the target
		// is reached. LEVELBASED, bomb and splitter objects get it from setLifeTime, and
		// FixedUpdate's timer checks rely on that.
		if(_eObjType == ObjType.ASSIGNMENTOBJECT )
		{
			LifeTimeTimer = new TimerCount();
			StartCoroutine (changeDir ());
		}
		else if(_eObjType == ObjType._attached )
		{
			// _attached objects only blink; they have no case in the FixedUpdate switch.
			StartCoroutine (changeMaterial ());
		}else if( _eObjType == ObjType.LEVELBASED )
		{
			setIniatialConditions();
		}

		// Created for every type because the shared check at the end of FixedUpdate reads it each
		// step.
		DestroyingTimer = new TimerCount();

		if(_eObjType == ObjType.SecondBonusObjects)
		{
			sLevelsHandler.SecondaryElementsCount ++;

			if(_SecondaryBonusAnimType == eSecondaryBonusAnimType.FloatingUpDown || _SecondaryBonusAnimType == eSecondaryBonusAnimType.FloatingSideWays)
			{
				StartCoroutine (changeDir ());
			}
		}
	}



	#region FixedUPdate
	/// <summary>
	/// Fixeds the update.
	/// </summary>

	void FixedUpdate()
	{
		// Inside FixedUpdate, Time.deltaTime is the fixed step, so every speed below is per second
		// of physics time.
		switch (_eObjType)
		{
		case ObjType.ASSIGNMENTOBJECT:

			if(_objectsState == ObjectsState._initialisedState)
			{

				// Moves each axis toward _targetPos by at most _movingSpeed*dt. With the default
				// 15 and a 0.02 s step that is 0.3 units per step. MoveTowards lands exactly on
				// the target, which lets the equality check below succeed.
				mvTempPos.Set( Mathf.MoveTowards(mytransform.position.x, _targetPos.x, _movingSpeed * Time.deltaTime) , Mathf.MoveTowards(mytransform.position.y, _targetPos.y, _movingSpeed * Time.deltaTime) , Mathf.MoveTowards(mytransform.position.z, _targetPos.z, _movingSpeed * Time.deltaTime) );

				mytransform.position = mvTempPos;
				// to rotate objects
				if (_bRotateThis) {
					// 2*_movingSpeed degrees per step, not scaled by time.
					mytransform.Rotate(Vector3.forward, 2f * _movingSpeed);
				}

				// Arrival switches to scoring and starts the lifetime countdown from this moment,
				// replacing any timer started by setLifeTime.
				if( mytransform.position == _targetPos )
				{
					_objectsState = ObjectsState._scoringState;
					startLifeTimeTimer();
				}
			}
			else if(_objectsState == ObjectsState._scoringState)
			{
				// The goal is always one localScale.y away in _dirTomove's direction, so the step
				// is min(_movingSpeed*dt/5, scale.y). At 15 and 0.02 s that is 0.06 units.
				// changeDir flips the direction every 0.4 s, about 20 steps or 1.2 units each way.
				mvTempPos.Set( mytransform.position.x ,  Mathf.MoveTowards(mytransform.position.y, mytransform.position.y + mytransform.localScale.y*_dirTomove, _movingSpeed * Time.deltaTime / 5f) , mytransform.position.z );
				mytransform.position = mvTempPos;
			}
			// On expiry the object starts blinking and the destroying countdown begins.
			if(LifeTimeTimer.isTimerRunning == true)
			{
				if(LifeTimeTimer.RunTimer() == false)
				{
					changeToDestoyingState();
				}
			}
			break;
		case ObjType.LEVELBASED:
			switch (_objectsState)
			{
			case ObjectsState._initialisedState:

				// Grows the parent from zero scale toward its recorded scale at 2 units/s per axis
				// while spinning it about world up at 4000 degrees/s; a final scale of (1,1,1) is
				// reached in 0.5 s.
				mvTempPos.Set(Mathf.MoveTowards(tParentTransform.localScale.x, mFinalScaleToReach.x, mSpeedToScale * Time.deltaTime), Mathf.MoveTowards(tParentTransform.localScale.y, mFinalScaleToReach.y, mSpeedToScale * Time.deltaTime), Mathf.MoveTowards(tParentTransform.localScale.z, mFinalScaleToReach.z, mSpeedToScale * Time.deltaTime));
				tParentTransform.localScale = mvTempPos;
				tParentTransform.Rotate(Vector3.up, mSpeedToRotate * Time.deltaTime,Space.World);
				
				// Completion is judged on all three axes.
				if(tParentTransform.localScale == mFinalScaleToReach)
				{
					_objectsState = ObjectsState._scoringState;
				}
				break;
			case ObjectsState._scoringState:
				// Turns the parent's yaw back toward the angle recorded in setIniatialConditions
				// at the same 4000 degrees/s.
				mvTempAngles.Set(tParentTransform.eulerAngles.x, Mathf.MoveTowards( tParentTransform.eulerAngles.y, mInitialAngle.y,mSpeedToRotate * Time.deltaTime), tParentTransform.eulerAngles.z);
				tParentTransform.eulerAngles = mvTempAngles;
				break;
			}

			// For LEVELBASED, expiry goes straight to the destroying countdown with the fast level
			// blink, without changing _objectsState.
			if(LifeTimeTimer.isTimerRunning == true)
			{
				if(LifeTimeTimer.RunTimer() == false)
				{
					StartDestroyingTime();
				}
			}
			break;
		case ObjType.SecondBonusObjects:

			switch (_objectsState)
			{
			// Secondary objects skip any intro and start animating on the next step.
			case ObjectsState._initialisedState:
				_objectsState = ObjectsState._scoringState;
				break;
			case ObjectsState._scoringState:

				switch(_SecondaryBonusAnimType)
				{
				case eSecondaryBonusAnimType.MovingUp:
					// MovingUp and MovingDown run the same code; the direction comes only from
					// where _targetPos.y lies. Reaching it removes the object without a hit being
					// counted.
					float Temp_Target_Pos_yUp = Mathf.MoveTowards( mytransform.position.y, _targetPos.y,_SpeedToAnimateForSecondaryObjects * Time.deltaTime);
					Temp_Target_Pos.Set(mytransform.position.x, Temp_Target_Pos_yUp,mytransform.position.z);
					mytransform.position = Temp_Target_Pos;
						if( Mathf.Approximately(mytransform.position.y ,_targetPos.y) )
					{
						destroyThisCollectable(false);
					}
					break;
				case eSecondaryBonusAnimType.MovingDown:
					float Temp_Target_Pos_y = Mathf.MoveTowards( mytransform.position.y, _targetPos.y,_SpeedToAnimateForSecondaryObjects * Time.deltaTime);
					Temp_Target_Pos.Set(mytransform.position.x, Temp_Target_Pos_y,mytransform.position.z);
					mytransform.position = Temp_Target_Pos;
					if( Mathf.Approximately(mytransform.position.y ,_targetPos.y) )
					{
						destroyThisCollectable(false);
					}
					break;
				case eSecondaryBonusAnimType.Rotating:
					// The goal is exactly one step ahead, so MoveTowards returns current +
					// speed*dt and the object keeps spinning at _SpeedToAnimateForSecondaryObjects
					// degrees per second.
					float Temp_Target_Rot_y = Mathf.MoveTowards(mytransform.eulerAngles.y, mytransform.eulerAngles.y + _SpeedToAnimateForSecondaryObjects * Time.deltaTime ,_SpeedToAnimateForSecondaryObjects * Time.deltaTime);
					Temp_Target_Pos.Set(mytransform.eulerAngles.x, Temp_Target_Rot_y ,mytransform.eulerAngles.z);
					mytransform.eulerAngles = Temp_Target_Pos;
					break;
				case eSecondaryBonusAnimType.FloatingUpDown:
					// Same bobbing as ASSIGNMENTOBJECT, timed by the changeDir coroutine started
					// in Start.
					mvTempPos.Set( mytransform.position.x ,  Mathf.MoveTowards(mytransform.position.y, mytransform.position.y + mytransform.localScale.y*_dirTomove, _movingSpeed * Time.deltaTime / 5f) , mytransform.position.z );
					mytransform.position = mvTempPos;
					break;
				case eSecondaryBonusAnimType.FloatingSideWays:
					// Sideways variant, stepping along x by at most localScale.x.
					mvTempPos.Set( Mathf.MoveTowards(mytransform.position.x ,  mytransform.position.x + mytransform.localScale.x*_dirTomove, _movingSpeed * Time.deltaTime / 5f) , mytransform.position.y , mytransform.position.z );
					mytransform.position = mvTempPos;
					break;
				}

				break;
			}
			break;

		case ObjType.POWERTYPEBOMB:
		case ObjType.POWERTYPESPLITTER:
		// Bomb and splitter objects do not move; they only wait out the lifetime from setLifeTime.
		if(LifeTimeTimer.isTimerRunning == true)
			{
				if(LifeTimeTimer.RunTimer() == false)
				{
					StartDestroyingTime();
				}
			}
			break;
		}

		// Shared by all types: when the destroying countdown ends, the object is removed without
		// counting as hit.
		if(DestroyingTimer.isTimerRunning == true)
		{
			if(DestroyingTimer.RunTimer() == false)
			{
				destroyThisCollectable(false);
			}
		}
	}
	#endregion


	#region OnCollisionEnter
	/// <summary>
	/// Raises the collision enter event.
	/// To detect ball hits.
	/// </summary>
	/// <param name="other">Other.</param>
	void OnCollisionEnter (Collision other)
	{
		// Only instances of the BallTest prefab count; Unity gives instantiated clones the
		// "(Clone)" suffix.
		if(other.collider.name == "BallTest(Clone)")
		{
			// The ball is destroyed on any hit, but the reward is granted only while no power-up
			// is active; otherwise this object stays.
			other.transform.GetComponent<BallScriptTest>().destoryBall();

			if(sPowerUpController.ePowerUpType == POWERUPTYPE.NOTHING)
			{
				// The first contact point places the destroy particle.
				CollidedThis(other.transform , other.contacts[0].point, POWERUPTYPE.NOTHING);
			}
		}
	}
	#endregion

	#region CollidedThis
	/// <summary>
	/// Collideds the this.
	/// </summary>
	/// <param name="other">Other.</param>
	/// <param name="PointCollided">Point collided.</param>
	public override void CollidedThis(Transform other, Vector3 PointCollided , POWERUPTYPE _curPowerUp)
	{
		// Later collisions or outside calls do nothing, including after an _attached object is
		// deactivated.
		if(!mbIsCollidedThis)
		{
			mbIsCollidedThis = true;
			//created the partical
			Instantiate(ParticalForDestroying , PointCollided , Quaternion.identity);

			if(_eObjType == ObjType.ASSIGNMENTOBJECT)
			{
				// The bonus amount is a single enum value, so at most one ball award and one
				// multiplier or event flag apply.
				sGameManager.SettingNextBallPowerUp(POWERUPTYPE.NOTHING);

				if( _cBONUSPROPERTIES._eBONUSAMOUNTTYPE == BONUSAMOUNTTYPE._Add3Balls)
				{
					sGameManager.AddBall(3);
				}
				else if( _cBONUSPROPERTIES._eBONUSAMOUNTTYPE == BONUSAMOUNTTYPE._Add5Balls)
				{
					sGameManager.AddBall(5);
				}

				if (_cBONUSPROPERTIES._eBONUSAMOUNTTYPE == BONUSAMOUNTTYPE._ScoreMultiplier) {
					sGameManager.IncrementScoreMultiplier = 1;
				}
				else if(
						_cBONUSPROPERTIES._eBONUSAMOUNTTYPE ==BONUSAMOUNTTYPE._ParachuteType1 || _cBONUSPROPERTIES._eBONUSAMOUNTTYPE ==BONUSAMOUNTTYPE._ParachuteType2 || _cBONUSPROPERTIES._eBONUSAMOUNTTYPE ==BONUSAMOUNTTYPE._ParachuteType3
				|| _cBONUSPROPERTIES._eBONUSAMOUNTTYPE ==BONUSAMOUNTTYPE._ParachuteType4)
				{
					sGameManager.ParachutehitStatus = 1;
				}
				else if(_cBONUSPROPERTIES._eBONUSAMOUNTTYPE == BONUSAMOUNTTYPE._Kites1 || _cBONUSPROPERTIES._eBONUSAMOUNTTYPE == BONUSAMOUNTTYPE._Kites2 || _cBONUSPROPERTIES._eBONUSAMOUNTTYPE == BONUSAMOUNTTYPE._Kites3)
				{
					sGameManager.KitesHitStatus = 1;
				}	
				else if( _cBONUSPROPERTIES._eBONUSAMOUNTTYPE == BONUSAMOUNTTYPE._Holi1India || _cBONUSPROPERTIES._eBONUSAMOUNTTYPE == BONUSAMOUNTTYPE._Holi2India || _cBONUSPROPERTIES._eBONUSAMOUNTTYPE == BONUSAMOUNTTYPE._Holi3India)
				{
					sGameManager.HoliHitStatus = 1;
				}

				destroyThisCollectable(false);
			}
			else if(_eObjType == ObjType._attached)
			{
				sGameManager.SettingNextBallPowerUp(POWERUPTYPE.NOTHING);
				// _attached objects are only deactivated, not destroyed, so they stay subscribed
				// until an event reaches Replay.
				gameObject.SetActive(false);
			}
			else if(_eObjType == ObjType.LEVELBASED)
			{
				sGameManager.SettingNextBallPowerUp(POWERUPTYPE.NOTHING);

				if( _cBONUSPROPERTIES._eBONUSAMOUNTTYPE == BONUSAMOUNTTYPE._Add3Balls)
				{
					sGameManager.AddBall(3);
				}
				else if( _cBONUSPROPERTIES._eBONUSAMOUNTTYPE == BONUSAMOUNTTYPE._Add5Balls)
				{
					sGameManager.AddBall(5);
				}

				if (_cBONUSPROPERTIES._eBONUSAMOUNTTYPE == BONUSAMOUNTTYPE._ScoreMultiplier) {
					sGameManager.IncrementScoreMultiplier = 1;
				}
				else if(
					_cBONUSPROPERTIES._eBONUSAMOUNTTYPE ==BONUSAMOUNTTYPE._ParachuteType1 || _cBONUSPROPERTIES._eBONUSAMOUNTTYPE ==BONUSAMOUNTTYPE._ParachuteType2 || _cBONUSPROPERTIES._eBONUSAMOUNTTYPE ==BONUSAMOUNTTYPE._ParachuteType3
					|| _cBONUSPROPERTIES._eBONUSAMOUNTTYPE ==BONUSAMOUNTTYPE._ParachuteType4)
				{
					sGameManager.ParachutehitStatus = 1;
				}
				else if(_cBONUSPROPERTIES._eBONUSAMOUNTTYPE == BONUSAMOUNTTYPE._Kites1 || _cBONUSPROPERTIES._eBONUSAMOUNTTYPE == BONUSAMOUNTTYPE._Kites2 || _cBONUSPROPERTIES._eBONUSAMOUNTTYPE == BONUSAMOUNTTYPE._Kites3)
				{
					sGameManager.KitesHitStatus = 1;
				}	
				else if( _cBONUSPROPERTIES._eBONUSAMOUNTTYPE == BONUSAMOUNTTYPE._Holi1India || _cBONUSPROPERTIES._eBONUSAMOUNTTYPE == BONUSAMOUNTTYPE._Holi2India || _cBONUSPROPERTIES._eBONUSAMOUNTTYPE == BONUSAMOUNTTYPE._Holi3India)
				{
					sGameManager.HoliHitStatus = 1;
				}
				// true makes destroyThisCollectable count this hit for the level's set.
				destroyThisCollectable(true);
			}
			else if(_eObjType == ObjType.SecondBonusObjects)
			{
				sGameManager.SettingNextBallPowerUp(POWERUPTYPE.NOTHING);
				// Secondary objects also raise their own hit flag and are the only type that
				// handles the DholParachute amount.
				sGameManager.SecondaaryObjHitStatus = 1;

				if( _cBONUSPROPERTIES._eBONUSAMOUNTTYPE == BONUSAMOUNTTYPE._Add3Balls)
				{
					sGameManager.AddBall(3);
				}
				else if( _cBONUSPROPERTIES._eBONUSAMOUNTTYPE == BONUSAMOUNTTYPE._Add5Balls)
				{
					sGameManager.AddBall(5);
				}

				if (_cBONUSPROPERTIES._eBONUSAMOUNTTYPE == BONUSAMOUNTTYPE._ScoreMultiplier) {
					sGameManager.IncrementScoreMultiplier = 1;
				}
				else if(
					_cBONUSPROPERTIES._eBONUSAMOUNTTYPE ==BONUSAMOUNTTYPE._ParachuteType1 || _cBONUSPROPERTIES._eBONUSAMOUNTTYPE ==BONUSAMOUNTTYPE._ParachuteType2 || _cBONUSPROPERTIES._eBONUSAMOUNTTYPE ==BONUSAMOUNTTYPE._ParachuteType3
					|| _cBONUSPROPERTIES._eBONUSAMOUNTTYPE ==BONUSAMOUNTTYPE._ParachuteType4)
				{
					sGameManager.ParachutehitStatus = 1;
				}
				else if(_cBONUSPROPERTIES._eBONUSAMOUNTTYPE == BONUSAMOUNTTYPE._DholParachute)
				{
					sGameManager.DholParachutehitStatus = 1;
				}
				else if(_cBONUSPROPERTIES._eBONUSAMOUNTTYPE == BONUSAMOUNTTYPE._Kites1 || _cBONUSPROPERTIES._eBONUSAMOUNTTYPE == BONUSAMOUNTTYPE._Kites2 || _cBONUSPROPERTIES._eBONUSAMOUNTTYPE == BONUSAMOUNTTYPE._Kites3)
				{
					sGameManager.KitesHitStatus = 1;
				}	
				else if( _cBONUSPROPERTIES._eBONUSAMOUNTTYPE == BONUSAMOUNTTYPE._Holi1India || _cBONUSPROPERTIES._eBONUSAMOUNTTYPE == BONUSAMOUNTTYPE._Holi2India || _cBONUSPROPERTIES._eBONUSAMOUNTTYPE == BONUSAMOUNTTYPE._Holi3India)
				{
					sGameManager.HoliHitStatus = 1;
				}

				// true has no further effect here, since destroyThisCollectable counts hits only
				// for LEVELBASED.
				destroyThisCollectable(true);
			}
			else if(_eObjType == ObjType.POWERTYPEBOMB)
			{
				// Bomb and splitter objects grant their power-up and ignore _eBONUSAMOUNTTYPE.
				sGameManager.BombAvailableLevel = 1;
				sGameManager.BombHitStatus = 1;
				destroyThisCollectable(false);
			}
			else if(_eObjType == ObjType.POWERTYPESPLITTER)
			{
				sGameManager.SplitterAvailableLevel = 1;
				sGameManager.SplitterhitStatus = 1;
				destroyThisCollectable(false);
			}
			
			// Runs for every type after its branch. Unity defers Destroy to the end of the frame,
			// so the transform is still readable here.
			_sBonusObjectCreator.createScoreText(_cBONUSPROPERTIES.scorestate,mytransform.position, new Color(0f, 1.0f, 0f, 1.0f));
			
		}
	}
	#endregion


	#region levelBasedObjects

	/// <summary>
	/// Target scale and yaw recorded for the LEVELBASED grow-in and turn-back; mvTempAngles is
	/// scratch for the eulerAngles write.
	/// </summary>
	private Vector3 mFinalScaleToReach = new Vector3(0,0,0);
	private Vector3 mInitialAngle = new Vector3(0,0,0);
	private Vector3 mvTempAngles = new Vector3(0,0,0);
	private Transform tParentTransform;

	private void setIniatialConditions()
	{
		// Keeps the scale and angle set in the scene as targets, then collapses the parent to zero
		// so FixedUpdate grows it back.
		mFinalScaleToReach = tParentTransform.localScale;
		mInitialAngle = tParentTransform.eulerAngles;

		tParentTransform.localScale = Vector3.zero;
	}
	#endregion


	#region time
	/// <summary>
	/// Starts the timer, to life time timer.
	/// </summary>
	private void startLifeTimeTimer()
	{
		// A fresh TimerCount each time, so a restart never keeps an old start time.
		LifeTimeTimer = new TimerCount();

		LifeTimeTimer.isTimerRunning = true;
		LifeTimeTimer.StartTimerValue = Time.time;
		LifeTimeTimer.TimerNeededValue = mLifeTime;
	}
	/// <summary>
	/// Sets the life time.
	/// </summary>
	/// <param name="lifeTime">Life time.</param>
	public void setLifeTime(float lifeTime)
	{
		// Level objects split the span, 85% visible and the rest blinking: lifeTime 10 gives 8.5
		// s, then 1.5 s. Other types keep the full span and blink for only 0.1 s.
		if(_eObjType == ObjType.LEVELBASED)
		{
			mLifeTime = lifeTime * 0.85f;
			_fdestroyingTime = lifeTime - mLifeTime;
		}
		else
		{
			mLifeTime = lifeTime;
			_fdestroyingTime = 0.1f;
		}
		// Counting starts at once; for ASSIGNMENTOBJECT the timer is started again on arrival at
		// the target.
		startLifeTimeTimer();
	}
	#endregion

	#region setSpeedAndProperties

	/// <summary>
	/// Sets the speed for object.
	/// </summary>
	/// <param name="speed">Speed with which the object need to move.</param>
	public void setSpeed(float speed)
	{
		_movingSpeed = speed;

		// Both timers will then start with a needed value of 0, and the object spins while flying.
		_fdestroyingTime = mLifeTime =0;
		_bRotateThis = true;
	}

	private void setProperties()
	{
		_cBONUSPROPERTIES.scorestate = _cBONUSPROPERTIES._CurElements.BonusItemScore;

		// Mesh and particle are replaced only when the set provides them; otherwise the prefab's
		// own are kept.
		if(_cBONUSPROPERTIES._CurElements.ObjMesh != null)
		{
			gameObject.GetComponent<MeshFilter>().mesh = _cBONUSPROPERTIES._CurElements.ObjMesh;
		}

		if(_cBONUSPROPERTIES._CurElements.ParticleForDestroy != null)
		{
			ParticalForDestroying = _cBONUSPROPERTIES._CurElements.ParticleForDestroy;
		}

		// Renderer.material gives this object its own material instance, so the texture change
		// does not spread to others.
		GetComponent<Renderer>().material.mainTexture = _cBONUSPROPERTIES._CurElements.BonusItemTexture;

	}
	#endregion

	#region changemateriaL

	/// <summary>
	/// Changes to destoying state.
	/// </summary>
	private void changeToDestoyingState()
	{
		// Only the ASSIGNMENTOBJECT path reaches this; it blinks every 0.5 s while the destroying
		// timer runs.
		_objectsState = ObjectsState._destroyingstate;
		StartCoroutine (changeMaterial());
		StartDestroyingTime();
	}

	/// <summary>
	/// Starts the destroying time.
	/// </summary>
	private void StartDestroyingTime()
	{
		// Level objects use a faster 0.1 s blink. The destroying timer then runs for
		// _fdestroyingTime and is checked at the end of FixedUpdate.
		if(_eObjType == ObjType.LEVELBASED)
		{
			StartCoroutine(changeMaterialForLevelObjects());
		}
		DestroyingTimer.isTimerRunning = true;
		DestroyingTimer.StartTimerValue = Time.time;
		DestroyingTimer.TimerNeededValue = _fdestroyingTime;
	}

	/// <summary>
	/// Changes the dir.
	/// </summary>
	/// <returns>The dir.</returns>
	IEnumerator  changeDir()
	{

		// Each run starts a new copy of itself, so the chain ends only when the object is
		// destroyed or deactivated; Pause disabling the component does not stop coroutines.
		yield return new WaitForSeconds (0.4f);
		_dirTomove = -_dirTomove;
		StartCoroutine (changeDir ());
	}

	/// <summary>
	/// Changes the material.
	/// </summary>
	/// <returns>The material.</returns>
	IEnumerator changeMaterial()
	{
		yield return new WaitForSeconds(0.5f);

		// Even counts show the dull material and odd counts the normal one, so the first swap
		// after 0.5 s dims the object.
		if(_countIndex % 2 == 0)
		{
			mytransform.GetComponent<MeshRenderer>().material = _dullMaterial;
		}
		else
		{
			mytransform.GetComponent<MeshRenderer>().material = _normalMaterial;
		}

		// Assigning a material replaces the texture, so the element's texture is applied again
		// after each swap.
		GetComponent<Renderer>().material.mainTexture = _cBONUSPROPERTIES._CurElements.BonusItemTexture;
		
		_countIndex++;
		StartCoroutine (changeMaterial ());
	}

	/// <summary>
	/// Changes the material for level objects.
	/// </summary>
	/// <returns>The material for level objects.</returns>
	IEnumerator changeMaterialForLevelObjects()
	{
		yield return new WaitForSeconds(0.1f);
		
		// Same alternation as changeMaterial, at a 0.1 s interval.
		if(_countIndex % 2 == 0)
		{
			mytransform.GetComponent<MeshRenderer>().material = _dullMaterial;
		}
		else
		{
			mytransform.GetComponent<MeshRenderer>().material = _normalMaterial;
		}


		GetComponent<Renderer>().material.mainTexture = _cBONUSPROPERTIES._CurElements.BonusItemTexture;
		
		_countIndex++;
		StartCoroutine (changeMaterialForLevelObjects ());
	}
	#endregion


	/// <summary>
	/// Destroys the this collectable.
	/// </summary>
	/// <param name="isHitted">If set to <c>true</c> is hitted.</param>
	private void destroyThisCollectable(bool isHitted)
	{
		// Only a collected level object adds to the level's hit count; expiry and other types do
		// not.
		if(isHitted && _eObjType == ObjType.LEVELBASED)
		{
			sLevelsHandler.PresentSetCollectablesHitted ++ ;
		}

		// Removal reuses Replay's unsubscribe-and-destroy.
		Replay();
	}

	/// <summary>
	/// Gets random score.
	/// </summary>
	public void getRandomScore()
	{
		// Always swaps in the creator's _1000Elements set with its score and texture; mesh and
		// particle stay as they were.
		_cBONUSPROPERTIES._CurElements = _sBonusObjectCreator._1000Elements;
		_cBONUSPROPERTIES.scorestate = _cBONUSPROPERTIES._CurElements.BonusItemScore;
		GetComponent<Renderer>().material.mainTexture = _cBONUSPROPERTIES._CurElements.BonusItemTexture;
	}

	/// <summary>
	/// Linears the relation value.
	/// </summary>
	/// <returns>The relation value.</returns>
	/// <param name="initXValue">Init x value.</param>
	/// <param name="initYValue">Init y value.</param>
	/// <param name="finalXValue">Final x value.</param>
	/// <param name="finalYValue">Final y value.</param>
	/// <param name="CurrentXValue">Current x value.</param>
	private float LinearRelationValue(float initXValue , float initYValue , float finalXValue , float finalYValue , float CurrentXValue)
	{
		// Takes the slope of the line through (initX, initY) and (finalX, finalY), then its value
		// at CurrentXValue: (0,0) and (10,100) at 2.5 give slope 10 and 25. Equal x values divide
		// by zero, which for float gives infinity or NaN, not an exception.
		float _mvalue = (finalYValue - initYValue) / (finalXValue - initXValue);
		float _CurYValue = ( _mvalue * (CurrentXValue - initXValue) ) + initYValue;

		return _CurYValue;
	}

	#region EventRelatedFunctions
	private void Pause()
	{
		// Disabling stops FixedUpdate, so movement and the timer checks stop until Resume.
		enabled = false;
	}
	
	private void Resume()
	{
		enabled = true;
	}
	
	private void Replay()
	{
		// Removing a new delegate instance works because delegates compare by target and method;
		// all five subscriptions made in Start are undone.
		EventManager.Pause -=new EventManager.GameEvent(Pause);
		EventManager.Resume -=new EventManager.GameEvent(Resume);
		EventManager.Replay -=new EventManager.GameEvent(Replay);
		EventManager.Quit -=new EventManager.GameEvent(Replay);
		EventManager.GameOver -=new EventManager.GameEvent(Replay);

		// Destroying the parent removes this object with it.
		Destroy(transform.parent.gameObject);
	}
	#endregion


	#region Structures
	/// <summary>
	/// To set all bonus elements
	/// </summary>
	[Serializable]
	public class BONUSPROPERTIES
	{
		/// <summary>
		/// Chooses which reward CollidedThis grants.
		/// </summary>
		public BONUSAMOUNTTYPE _eBONUSAMOUNTTYPE;

		/// <summary>
		/// Private, so Unity does not serialize it; setProperties or getRandomScore fill it at
		/// runtime.
		/// </summary>
		private int scoreToBeUpdated;
		public BONUSELEMENTS _CurElements;

		public int scorestate
		{
			get
			{
				return scoreToBeUpdated;
			}
			set
			{
				scoreToBeUpdated = value;
			}
		}
	}
	#endregion
}

/// <summary>
/// To set all bonus elements
/// </summary>
[Serializable]
public class BONUSELEMENTS
{
	/// <summary>
	/// One bonus look and value, assigned in the inspector; BonusItemScore becomes the score shown
	/// on collection.
	/// </summary>
	public int BonusItemScore;
	public Texture BonusItemTexture;
	public Mesh ObjMesh;
	public GameObject ParticleForDestroy;
	public GameObject ParticleForCreating;
}
