/*
 * Drives every moving part of a pirate-ship target from one component, choosing its behaviour by
 * the element type set on each instance. Every instance runs a three-state machine
 * (_initialisedState, _scoringState, _destroyingstate) in FixedUpdate, and ball hits and
 * street-handler delegates move it between states. The ship, steering wheel, rotator boxes and
 * bonus elements signal one another through delegates on the street handler, so one element's hit
 * changes another's state. Cannon and bomb instances form a parent-child pair: the cannon fires by
 * setting its bomb child's state, and the bomb destroys the cannon when its flight ends.
 * Per-instance TimerCount fields schedule the delayed state changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShipHandler : SAScoringObjects
{
	public enum SHIPELEMENTTYPE
	{
		SHIP = 0,
		ROTATORBOX1,
		ROTATORBOX2,
		BONUSELEMENT1,
		BONUSELEMENT2,
		STEERINGWHEEL,
		PIRATE,
		TREASUREBOX,
		CANON,
		SHIPCOLLIDER,
		CANONBOMB,
		ANCHOR,
		ANCHORPIVOT
		}

	/// <summary>
	/// Set per instance; it selects which branches of Start, FixedUpdate and CollidedThis this
	/// object runs.
	/// </summary>
	public SHIPELEMENTTYPE _eSHIPELEMENTTYPE;

	/// <summary>
	/// On the ship, pirates are placed at three of these points and each used point is removed from
	/// the list; bonus elements use their own first entry as the treasure box spawn point.
	/// </summary>
	public List <GameObject> WavePoints;

	public CanonTargets[] _CanonTargets;
	public GameObject PirateObj;



	/// <summary>
	/// The ship sails toward x = 8, z = 40 while scoring and toward x = -3.5, z = 45 while in the
	/// destroying state; rotator boxes turn to local y = 80 while scoring.
	/// </summary>
	private float xpostoreach_scoring = 8f;
	private float zpostoreach_scoring = 40.0f;
	private float scoringRotation = 80.0f;
	private float xpostoreach_destroying = -3.5f;
	private float zpostoreach_destroying = 45.0f;
	/// <summary>
	/// Seconds the ship spends in the destroying state after a steering-wheel hit before it returns
	/// to scoring.
	/// </summary>
	private float scoringTimeForShip = 15.0f;
	private int pirateCount = 3;
	public Transform _AnchorTransform;
	private Transform mytransform;

	/// <summary>
	/// Set by the first hit processed in CollidedThis and cleared in LateUpdate, so only one hit
	/// per frame counts for this element.
	/// </summary>
	private bool mbIsHittedThis = false;
	/// <summary>
	/// Set only by a cannon bomb before it calls Replay, so that Replay removes the parent cannon
	/// instead of the bomb alone.
	/// </summary>
	private bool mbIsDestroyingParent = false;

	/// <summary>
	/// World position the treasure box glides toward while it is in the initialised state.
	/// </summary>
	private Vector3 targetPos 			= 	new Vector3(11.0f, 21.0f, 39.0f);

	private float _CanonDelayTime 		= 	0.2f;



	/// <summary>
	/// Scales the ship's scoring speed: it starts at 1 and falls by 0.001 each fixed step to a
	/// floor of 0.1, which takes 900 steps, so the ship slows as it nears its scoring stop.
	/// </summary>
	private float mSpeedMultiplier 		= 1;
	private float mReducingSpeed 		= 0.001f;
	private float mMinMulSpeedOfBoat 	= 0.1f;

	private TimerCount DelayForState 	= new TimerCount();

	private TimerCount CanonTimerShooting 	= new TimerCount();
	private TimerCount CanonTimerForLoading 	= new TimerCount();

	private Vector3 mvTempPos 			= new 	Vector3(0, 0, 0);
	private Vector3 mvTempAngles 		= new 	Vector3(0, 0, 0);

    /// <summary>
    /// InitElements runs before anything else; every element then subscribes to the pause, resume
    /// and end-of-game events, and each type also subscribes to the one street-handler delegate
    /// that changes its own state.
    /// </summary>
    void Start ()
	{
		InitElements();
		
		EventManager.Pause += new EventManager.GameEvent(Pause);
		EventManager.Resume += new EventManager.GameEvent(Resume);

		EventManager.Replay += new EventManager.GameEvent(Replay);
		EventManager.GameOver += new EventManager.GameEvent(Replay);
		EventManager.Quit += new EventManager.GameEvent(Replay);

		// Cached here and read every frame in place of the transform property.
		mytransform = transform;

		if(_eSHIPELEMENTTYPE == SHIPELEMENTTYPE.SHIP)
		{
			EventManager.GameStart += new EventManager.GameEvent(gameEvent);
			_sSAStreetHandler._changeShipState += new SAStreetHandler.ResetEvents(changeShipState);

			// The ship places its three pirates at start; this needs at least three wave points,
			// because each pick removes its point from the list.
			createPiratesOnShip();
		}
		else if(_eSHIPELEMENTTYPE == SHIPELEMENTTYPE.STEERINGWHEEL)
		{
			_sSAStreetHandler._steeringWheelState += new SAStreetHandler.ResetEvents(changeSteeringWheelState);
		}
		else if(_eSHIPELEMENTTYPE == SHIPELEMENTTYPE.BONUSELEMENT1 || _eSHIPELEMENTTYPE == SHIPELEMENTTYPE.BONUSELEMENT2)
		{
			_sSAStreetHandler._BonusRotationBoxRotationState += new SAStreetHandler.ResetEvents(setBonusRotaionObjectsState);
		}
		else if( _eSHIPELEMENTTYPE == SHIPELEMENTTYPE.ROTATORBOX1 || _eSHIPELEMENTTYPE == SHIPELEMENTTYPE.ROTATORBOX2)
		{
			_sSAStreetHandler._setRotionBoxBack += new SAStreetHandler.ResetEvents(setRotationBoxBack);
		}
	}



	void FixedUpdate () {

		switch (_objectsState) 
		{
		case ObjectsState._initialisedState:
			switch (_eSHIPELEMENTTYPE) 
			{
			case SHIPELEMENTTYPE.STEERINGWHEEL:
				// An idle steering wheel spins slowly about its own forward axis.
				RotateWheel(_fSpeedToRotate, 1);
				break;
			case SHIPELEMENTTYPE.TREASUREBOX:
				mytransform.position 	= 	Vector3.MoveTowards(mytransform.position, targetPos, _fSpeedToMove * Time.deltaTime);
				mytransform.Rotate(Vector3.up,_fSpeedToRotate * Time.deltaTime);
				break;
			}
			break;
		case ObjectsState._scoringState:
			switch (_eSHIPELEMENTTYPE) {
			case SHIPELEMENTTYPE.SHIP:
				// x moves toward 8 at the slowed speed and z is derived from x along a straight
				// line. With ends (34, 23) and (8, 40) the slope is 17 / -26, so x = 34 gives z =
				// 23, x = 21 gives about 31.5 and x = 8 gives 40.
				mvTempPos.Set(	Mathf.MoveTowards(mytransform.position.x, xpostoreach_scoring, (mSpeedMultiplier) *  _fSpeedToMove * Time.deltaTime), 
				              mytransform.position.y, 
				              LinearRelationValue(34.0f, 23.0f, xpostoreach_scoring, zpostoreach_scoring, mytransform.position.x));

				mytransform.position 	= 	mvTempPos;

				mSpeedMultiplier = Mathf.MoveTowards(mSpeedMultiplier, mMinMulSpeedOfBoat, mReducingSpeed);

				// Only when both coordinates match their targets does the ship stop, hand over to
				// the steering wheel through its delegate, and reset the slow-down for the next
				// run.
				if(mytransform.position.x == xpostoreach_scoring)
				{
					if(mytransform.position.z == zpostoreach_scoring)
					{
						_objectsState = ObjectsState._initialisedState;
						_sSAStreetHandler._steeringWheelState();
						mSpeedMultiplier = 1;
					}
				}
				break;
			case SHIPELEMENTTYPE.ROTATORBOX1:
				// Rotator boxes turn their local y angle toward 80 degrees while scoring and
				// toward 179 degrees in the destroying state; x and z are left as they are.
				mvTempAngles.Set(	mytransform.localEulerAngles.x, 
					                 Mathf.MoveTowards(mytransform.localEulerAngles.y, scoringRotation, _fSpeedToRotate * Time.deltaTime), 
					                 mytransform.localEulerAngles.z);
				
				mytransform.localEulerAngles = 	mvTempAngles;
				
				break;
			case SHIPELEMENTTYPE.ROTATORBOX2:
				mvTempAngles.Set(	mytransform.localEulerAngles.x, 
					                 Mathf.MoveTowards(mytransform.localEulerAngles.y, scoringRotation, _fSpeedToRotate * Time.deltaTime), 
					                 mytransform.localEulerAngles.z);
				mytransform.localEulerAngles = 	mvTempAngles;
				
				break;
			case SHIPELEMENTTYPE.CANON:
				// The cannon slides to its shooting position and fires only once, because
				// shootCanonNow sets shootCanon and that blocks a second shot until the cannon has
				// returned to rest.
				mytransform.localPosition 	= 	Vector3.MoveTowards(mytransform.localPosition, _CanonTargets[0].shootingPos, _fSpeedToMove * Time.deltaTime);
				if(object.Equals(mytransform.localPosition, _CanonTargets[0].shootingPos) && !_CanonTargets[0].shootCanon)
				{
					shootCanonNow();
				}
				break;
			case SHIPELEMENTTYPE.CANONBOMB:
				// The bomb flies along its parent's local z axis to 31, with x and y fixed at 0.
				mvTempPos.Set(0, 0, Mathf.MoveTowards(mytransform.localPosition.z, 31.0f,  _fSpeedToMove * Time.deltaTime));
				mytransform.localPosition 	= 	mvTempPos;
				
				if(mytransform.localPosition.z == 31.0f) 
				{
					_objectsState = ObjectsState._initialisedState;
					// On arrival the bomb drops a 300-point bonus at the bonus point of the parent
					// cannon's first target, then flags the parent for removal and destroys it
					// through Replay.
					_sBonusObjectCreator.createObject(new Vector3(4.0f,20.0f,25.0f),mytransform.parent.GetComponent<ShipHandler>()._CanonTargets[0]._BonusGenerationPoint,new Vector3(0.0f, 30.0f, 270.0f), BONUSAMOUNTTYPE._300score, 0.0f);
					mbIsDestroyingParent = true;
					Replay();
				}
				break;
			case SHIPELEMENTTYPE.SHIPCOLLIDER:
				break;
			}
			break;
		   case ObjectsState._destroyingstate:
			switch (_eSHIPELEMENTTYPE) 
			{
			case SHIPELEMENTTYPE.SHIP:
				// Same line method as in scoring, but between (8, 40) and (-3.5, 45): the slope is
				// 5 / -11.5, so the ship backs out toward z = 45 as x falls. The full speed is
				// used here, without the slow-down multiplier.
				mvTempPos.Set(	Mathf.MoveTowards(mytransform.position.x, xpostoreach_destroying, _fSpeedToMove * Time.deltaTime),
				              mytransform.position.y,
				              LinearRelationValue(xpostoreach_scoring, zpostoreach_scoring, xpostoreach_destroying, zpostoreach_destroying, mytransform.position.x));
				
				mytransform.position 	= 	mvTempPos;
				
				
				break;
			case SHIPELEMENTTYPE.ROTATORBOX1:
				mvTempAngles.Set(	mytransform.localEulerAngles.x, 
					                 Mathf.MoveTowards(mytransform.localEulerAngles.y, 179, _fSpeedToRotate * Time.deltaTime), 
					                 mytransform.localEulerAngles.z);
				
				mytransform.localEulerAngles = 	mvTempAngles;
				
				break;
			case SHIPELEMENTTYPE.ROTATORBOX2:
				mvTempAngles.Set(	mytransform.localEulerAngles.x, 
					                 Mathf.MoveTowards(mytransform.localEulerAngles.y, 179, _fSpeedToRotate * Time.deltaTime), 
					                 mytransform.localEulerAngles.z);
				
				mytransform.localEulerAngles = 	mvTempAngles;
				
				break;
			case SHIPELEMENTTYPE.STEERINGWHEEL:
				
				// In the destroying state the wheel spins the opposite way at 100 times its idle
				// speed.
				RotateWheel(-(100* _fSpeedToRotate), 1);
				break;
			case SHIPELEMENTTYPE.CANON:
				// Returns to rest at three times the outbound speed; clearing shootCanon at rest
				// is what lets the cannon fire again.
				mytransform.localPosition 	= 	Vector3.MoveTowards(mytransform.localPosition, _CanonTargets[0].RestingPos, 3 * _fSpeedToMove * Time.deltaTime);
				if(object.Equals(mytransform.localPosition, _CanonTargets[0].RestingPos))
				{
					_CanonTargets[0].shootCanon 	= 	false;
				}
				break;
			}
			break;
		}

		// ShipStateManager Implementation
		if(DelayForState.isTimerRunning)
		{
			if(!DelayForState.RunTimer())
			{
				changeToScoringAgain();
			}
		}
		if(CanonTimerShooting.isTimerRunning)
		{
			if(!CanonTimerShooting.RunTimer())
			{
				changeCanonToShootingMode();
			}
		}
		if(CanonTimerForLoading.isTimerRunning)
		{
			if(!CanonTimerForLoading.RunTimer())
			{
				changeCanonToLoadingMode();
			}
		}
	} // End of FIxedUpdate Function



	void LateUpdate()
	{
		// Clears the one-hit-per-frame guard once all of this frame's collisions have been
		// handled.
		mbIsHittedThis = false;

		
		if(_eSHIPELEMENTTYPE == SHIPELEMENTTYPE.ANCHORPIVOT)
		{
			// Runs after the physics step has moved the anchor, so the pivot turns to face the
			// anchor's latest position.
			mytransform.LookAt(_AnchorTransform);
		}
	}

	/// <summary>
	/// Subscribed only by the ship; the game start sets it sailing.
	/// </summary>
	void gameEvent()
	{
		_objectsState = ObjectsState._scoringState;
		SoundManager.Instance.PlaySFX("April 1-Cricket sfx- west indies -ship controller hit and ship start");
	}

	/// <summary>
	/// Advances a bonus element from initialised to scoring, then to destroying; in the destroying
	/// state further calls change nothing.
	/// </summary>
	void setBonusRotaionObjectsState()
	{
		if(_objectsState == ObjectsState._initialisedState)
		{
			_objectsState = ObjectsState._scoringState;
		}
		else if(_objectsState == ObjectsState._scoringState)
		{
			_objectsState = ObjectsState._destroyingstate;
		}
	}
	void setRotationBoxBack()
	{
		_objectsState = ObjectsState._destroyingstate;
	}


	//======================================================================================//
	//								 
	//									States manager
	//
	//======================================================================================//

	void changeShipState()
	{
		// Starts the ship's retreat and a new timer of scoringTimeForShip seconds; when it
		// expires, FixedUpdate puts the ship back into scoring.
		_objectsState = ObjectsState._destroyingstate;
		DelayForState = new TimerCount();
		DelayForState.isTimerRunning = true;
		DelayForState.StartTimerValue =  Time.time;
		DelayForState.TimerNeededValue =  scoringTimeForShip;
	}
	/// <summary>
	/// Cycles the wheel from initialised to scoring, then to destroying, and then back and forth
	/// between destroying and scoring on later calls.
	/// </summary>
	void changeSteeringWheelState()
	{
		if(_objectsState == ObjectsState._initialisedState)
		{
			_objectsState = ObjectsState._scoringState;
		}
		else if(_objectsState == ObjectsState._scoringState)
		{
			_objectsState = ObjectsState._destroyingstate;
		}
		else if(_objectsState == ObjectsState._destroyingstate)
		{
			_objectsState = ObjectsState._scoringState;
		}
	}
	void changeToScoringAgain()
	{
		_objectsState = ObjectsState._scoringState;
	}
	void RotateWheel(float speed, int dir)
	{
		// dir scales the axis, so dir = -1 would reverse the spin; the callers here always pass 1
		// and set the direction through the sign of speed.
		mytransform.Rotate ((float) dir * mytransform.forward, speed * Time.deltaTime, Space.Self);
	}

	void OnCollisionEnter (Collision other)
	{
		// Only projectiles with this object name count; the ball is destroyed on any contact, but
		// its hit is processed here only when no power-up is active.
		if(other.collider.name == "BallTest(Clone)") 
		{
			other.transform.GetComponent<BallScriptTest>().destoryBall();
			if(sPowerUpController.ePowerUpType == POWERUPTYPE.NOTHING)
			{
				CollidedThis(other.transform, other.contacts[0].point, POWERUPTYPE.NOTHING);
			}
		}
	}

	/// <summary>
	/// Handles one hit per frame. The plain-ball and bomb branches differ: the bomb plays no
	/// sounds, ignores the steering wheel, and shows rotator or bonus score text only when the hit
	/// also changes or uses the state.
	/// </summary>
	public override void CollidedThis(Transform other, Vector3 PointCollided, POWERUPTYPE _curPowerUp)
	{
		if(mbIsHittedThis == false)
		{
			mbIsHittedThis = true;
			if( _curPowerUp == POWERUPTYPE.NOTHING)
			{
				switch(_eSHIPELEMENTTYPE)
				{
				case SHIPELEMENTTYPE.ROTATORBOX1:
					SoundManager.Instance.PlaySFX("April 1-Cricket sfx- west indies -hit and rotate in the ship");
					_sBonusObjectCreator.createScoreText(scoreToBeAdded,PointCollided,Color.white);
					if(_objectsState == ObjectsState._initialisedState)
					{
						_objectsState = ObjectsState._scoringState;
						// A rotator box counts toward the street handler's box index only on its
						// first hit, while it is still initialised.
						_sSAStreetHandler.checkShipBoxIndex();
					
					}
					break;
				case SHIPELEMENTTYPE.ROTATORBOX2:
					SoundManager.Instance.PlaySFX("April 1-Cricket sfx- west indies -hit and rotate in the ship");
					_sBonusObjectCreator.createScoreText(scoreToBeAdded, PointCollided, Color.white);
					if(_objectsState == ObjectsState._initialisedState)
					{
						_objectsState = ObjectsState._scoringState;
						_sSAStreetHandler.checkShipBoxIndex();

					}
					break;
				case SHIPELEMENTTYPE.BONUSELEMENT1:
					if(_objectsState == ObjectsState._scoringState)
					{
						// A bonus element releases the treasure box only while it is scoring,
						// which starts once the street handler has advanced it.
						createPiratesTreasureBox();
					}
					_sBonusObjectCreator.createScoreText(scoreToBeAdded,PointCollided,Color.white);
					break;
				case SHIPELEMENTTYPE.BONUSELEMENT2:
					if(_objectsState == ObjectsState._scoringState)
					{
						createPiratesTreasureBox();
					}
					_sBonusObjectCreator.createScoreText(scoreToBeAdded,PointCollided,Color.white);
					break;
				case SHIPELEMENTTYPE.STEERINGWHEEL:
					// The wheel hit sends the ship into its timed retreat through the street
					// handler's delegate and sets the wheel itself to the destroying state.
					_sSAStreetHandler._changeShipState();
					_objectsState = ObjectsState._destroyingstate;
					_sBonusObjectCreator.createScoreText(scoreToBeAdded,PointCollided,Color.white);
					break;
				case SHIPELEMENTTYPE.PIRATE:

					transform.GetChild(0).GetComponent<Animation>().Play();
					collidedPirate();
					// The pirate removes itself after 0.3 seconds, leaving time for its hit
					// animation to play.
					StartCoroutine(destroythis(0.3f));
					_sBonusObjectCreator.createScoreText(scoreToBeAdded,PointCollided,Color.white);
					break;
				case SHIPELEMENTTYPE.TREASUREBOX:
					// Unity defers Destroy to the end of the frame, so the two 1000-point bonuses
					// (one unit above and two units below the hit point) and the score text are
					// still created after this call.
					Replay();
					_sBonusObjectCreator.createObject(PointCollided,new Vector3(PointCollided.x, PointCollided.y + 1.0f, PointCollided.z),new Vector3(0.0f, 0.0f, -90.0f), BONUSAMOUNTTYPE._1000score, 0.0f);
					_sBonusObjectCreator.createObject(PointCollided,new Vector3(PointCollided.x, PointCollided.y - 2.0f, PointCollided.z),new Vector3(0.0f, 0.0f, -90.0f), BONUSAMOUNTTYPE._1000score, 0.0f);
					_sBonusObjectCreator.createScoreText(scoreToBeAdded,PointCollided,Color.white);
					break;
				case SHIPELEMENTTYPE.SHIPCOLLIDER:
					
					// Hitting the hull starts the cannon only while the ship that owns this
					// collider is still idle; the hit is passed to the AnimationCheck on the
					// grandparent either way.
					if(transform.parent.GetComponent<ShipHandler>()._objectsState == ObjectsState._initialisedState)
						_sSAStreetHandler.ChangeCanonState();

					transform.parent.parent.GetComponent<AnimationCheck>().HittedThis();
					
					_sBonusObjectCreator.createScoreText(scoreToBeAdded,PointCollided,Color.white);
					SoundManager.Instance.PlaySFX("April 1-Cricket sfx- west indies -Ball hit on ship");

					break;
				case SHIPELEMENTTYPE.ANCHOR:
					_sSAStreetHandler.AnchorCountStatus = 1;
					sGameManager.AnchorhitStatus = 1;
					
					if(_sSAStreetHandler.AnchorCountStatus == 3 )
					{
						// A break force of zero lets the hinge break under any load, which frees
						// the anchor; the pivot's nested child is hidden at the same time.
						transform.hingeJoint.breakForce = 0;
						_sSAStreetHandler.AnchorHitEvent();
						
						_sBonusObjectCreator.createScoreText(scoreToBeAdded,PointCollided,Color.white);
						

						transform.parent.Find("AnchorPivotParent").GetChild(0).GetChild(0).gameObject.SetActive(false);
					}
					
					break;
				}
			}
			else if( _curPowerUp == POWERUPTYPE.BOMB)
			{
				switch(_eSHIPELEMENTTYPE)
				{
				case SHIPELEMENTTYPE.ROTATORBOX1:
					if(_objectsState == ObjectsState._initialisedState)
					{
						_objectsState = ObjectsState._scoringState;
						_sSAStreetHandler.checkShipBoxIndex();
						_sBonusObjectCreator.createScoreText(scoreToBeAdded,PointCollided,Color.white);
					}
					break;
				case SHIPELEMENTTYPE.ROTATORBOX2:
					if(_objectsState == ObjectsState._initialisedState)
					{
						_objectsState = ObjectsState._scoringState;
						_sSAStreetHandler.checkShipBoxIndex();
						_sBonusObjectCreator.createScoreText(scoreToBeAdded,PointCollided,Color.white);
					}
					break;
				case SHIPELEMENTTYPE.BONUSELEMENT1:
					if(_objectsState == ObjectsState._scoringState)
					{
						createPiratesTreasureBox();
						_sBonusObjectCreator.createScoreText(scoreToBeAdded,PointCollided,Color.white);
					}
					break;
				case SHIPELEMENTTYPE.BONUSELEMENT2:
					if(_objectsState == ObjectsState._scoringState)
					{
						createPiratesTreasureBox();
						_sBonusObjectCreator.createScoreText(scoreToBeAdded,PointCollided,Color.white);
					}
					break;
				case SHIPELEMENTTYPE.STEERINGWHEEL:
					break;
				case SHIPELEMENTTYPE.PIRATE:
					transform.GetChild(0).GetComponent<Animation>().Play();
					collidedPirate();
					StartCoroutine(destroythis(0.3f));
					_sBonusObjectCreator.createScoreText(scoreToBeAdded,PointCollided,Color.white);
					break;
				case SHIPELEMENTTYPE.TREASUREBOX:
					Replay();
					_sBonusObjectCreator.createObject(PointCollided,new Vector3(PointCollided.x, PointCollided.y + 1.0f, PointCollided.z),new Vector3(0.0f, 0.0f, -90.0f), BONUSAMOUNTTYPE._1000score, 0.0f);
					_sBonusObjectCreator.createObject(PointCollided,new Vector3(PointCollided.x, PointCollided.y - 2.0f, PointCollided.z),new Vector3(0.0f, 0.0f, -90.0f), BONUSAMOUNTTYPE._1000score, 0.0f);
					_sBonusObjectCreator.createScoreText(scoreToBeAdded,PointCollided,Color.white);
					break;
				case SHIPELEMENTTYPE.SHIPCOLLIDER:
					if(transform.parent.GetComponent<ShipHandler>()._objectsState == ObjectsState._initialisedState)
						_sSAStreetHandler.ChangeCanonState();
					
					transform.parent.parent.GetComponent<AnimationCheck>().HittedThis();
					
					_sBonusObjectCreator.createScoreText(scoreToBeAdded,PointCollided,Color.white);
					break;
				case SHIPELEMENTTYPE.ANCHOR:
					_sSAStreetHandler.AnchorCountStatus = 1;
					sGameManager.AnchorhitStatus = 1;
					
					if(_sSAStreetHandler.AnchorCountStatus == 3 )
					{
						transform.hingeJoint.breakForce = 0;
						_sSAStreetHandler.AnchorHitEvent();
						
						
						_sBonusObjectCreator.createScoreText(scoreToBeAdded,PointCollided,Color.white);
						
						transform.parent.Find("AnchorPivotParent").GetChild(0).GetChild(0).gameObject.SetActive(false);
					}
					
					break;
				}
			}
		}
	} 
	void collidedPirate()
	{
		// Reports the pirate hit to the game manager and sets its scoreStatus to 0.
		sGameManager.PiratehitStatus = 1;
		sGameManager.scoreStatus = 0;
	}

	void createPiratesTreasureBox()
	{
		// Advances the bonus elements' state through the street handler before spawning the
		// treasure box at this element's first wave point.
		_sSAStreetHandler._BonusRotationBoxRotationState();
		_sSAStreetHandler.createTreasureBox(WavePoints[0].transform.position);
	}

	/// <summary>
	/// Returns y on the line through (initXValue, initYValue) and (finalXValue, finalYValue) at
	/// CurrentXValue. The two x values must differ, or the slope divides by zero.
	/// </summary>
	float LinearRelationValue(float initXValue, float initYValue, float finalXValue, float finalYValue, float CurrentXValue)
	{
		float tempM 	= 	(finalYValue - initYValue)/(finalXValue - initXValue);
		float tempC 	= 	tempM * (CurrentXValue - initXValue) + initYValue;
		
		return tempC;
	}

	void createPiratesOnShip()
	{
		for(int i=0; i<pirateCount;i++)
		{
			GameObject tempPirate 					= 	Instantiate(PirateObj) as GameObject;
			// Unity's integer Random.Range excludes its upper bound, so any remaining point can be
			// chosen; removing the point keeps two pirates from sharing one.
			GameObject tempWaveObj                  =   WavePoints[Random.Range(0, WavePoints.Count)];
			WavePoints.Remove (tempWaveObj);
			tempPirate.transform.parent = tempWaveObj.transform;
			// Each pirate is parented to its wave point and set 2.5 units above it, so it moves
			// with that point.
			tempPirate.transform.localPosition 		= 	new Vector3(0.0f, 2.5f, 0.0f);
		}
	}

	IEnumerator destroythis(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		Replay();
	}

	/// <summary>
	/// Puts the cannon at rest and after _CanonDelayTime (0.2 s) switches it to scoring, which
	/// makes FixedUpdate slide it out and fire.
	/// </summary>
	public void shootCanonOfIndex()
	{
		transform.localPosition 						= 	_CanonTargets[0].RestingPos;
		CanonTimerShooting 								= 	new TimerCount();
		CanonTimerShooting.isTimerRunning 				= 	true;
		CanonTimerShooting.StartTimerValue 				=  	Time.time;
		CanonTimerShooting.TimerNeededValue 			=  	_CanonDelayTime;
	}

	void changeCanonToShootingMode()
	{
		_objectsState 										= 	ObjectsState._scoringState;
	}

	void shootCanonNow()
	{
		// Firing launches the bomb child by setting its state to scoring, shows the first child
		// and the fired-ball object, and after 0.5 s sends the cannon back to rest.
		mytransform.Find("CanonBomb").GetComponent<ShipHandler>()._objectsState 			= 	ObjectsState._scoringState;


		_CanonTargets[0].shootCanon 						= 	true;
		mytransform.GetChild(0).gameObject.SetActive(true);
		mytransform.Find("CannonBallFired").gameObject.SetActive(true);

		CanonTimerForLoading 									= 	new TimerCount();
		CanonTimerForLoading.isTimerRunning 					= 	true;
		CanonTimerForLoading.StartTimerValue 					=  	Time.time;
		CanonTimerForLoading.TimerNeededValue 					=  	0.5f;
	}

	void changeCanonToLoadingMode()
	{
		_objectsState = ObjectsState._destroyingstate;
	}

	void Pause()
	{
		// A disabled behaviour gets no FixedUpdate or LateUpdate calls, so motion and timers
		// freeze until Resume.
		this.enabled = false;
	}
	
	void Resume()
	{
		this.enabled = true;
	}
	
	void Replay()
	{
		// Unsubscribing every event handler first keeps the destroyed object from receiving later
		// game events.
		EventManager.Pause 		-= 	new EventManager.GameEvent(Pause);
		EventManager.Resume 	-= 	new EventManager.GameEvent(Resume);

		EventManager.GameStart 	-= 	new EventManager.GameEvent(gameEvent);
		
		EventManager.Replay 	-= 	new EventManager.GameEvent(Replay);
		EventManager.GameOver 	-= 	new EventManager.GameEvent(Replay);
		EventManager.Quit 		-= 	new EventManager.GameEvent(Replay);
		
		// A bomb removes its parent cannon, after unsubscribing the cannon's own handlers; every
		// other element removes only its own object.
		if(mbIsDestroyingParent)
		{
			mytransform.parent.GetComponent<ShipHandler>().deleteCanonPoints();
			Destroy(mytransform.parent.gameObject);
		}
		else
		{
			Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// Lets a child bomb unsubscribe its parent cannon's event handlers before it destroys the
	/// parent's object.
	/// </summary>
	public void deleteCanonPoints()
	{
		EventManager.Pause 		-= 	new EventManager.GameEvent(Pause);
		EventManager.Resume 	-= 	new EventManager.GameEvent(Resume);
		
		EventManager.GameStart 	-= 	new EventManager.GameEvent(gameEvent);
		
		EventManager.Replay 	-= 	new EventManager.GameEvent(Replay);
		EventManager.GameOver 	-= 	new EventManager.GameEvent(Replay);
		EventManager.Quit 		-= 	new EventManager.GameEvent(Replay);
	}
	
}
