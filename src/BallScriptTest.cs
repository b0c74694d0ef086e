/*
 * Drives a bowled ball in two scripted legs and hands it to physics once the bat hits it. Start
 * subscribes to the pause, resume, replay, next-level and quit events, and counts the throw unless
 * the ball is a splitter copy. FixedUpdate moves the ball down to the pitch point, then on toward
 * _vPositionToReach, slowing it by z bands. A bat trigger starts a lifetime timer whose expiry
 * calls destoryBall. destoryBall and Replay both unsubscribe the event handlers.
 */
using UnityEngine;

public class BallScriptTest : MonoBehaviour {
	public float _fSpeed = 3.5f;
	/// <summary>
	/// True during the first leg toward _tPitch; cleared on reaching it or on touching the ground.
	/// </summary>
	private bool _bReflet = true;
	private Vector3 _vPositionToReach = new Vector3(-4.5f, 0.8f, 5);
	private float _fBallLifeSpan = 2.0f;
	public float BallSpeedToThrow;
	private Transform _tBall;
	private Vector3 _tPitch = new Vector3(-2.5f,-1f, 8);

	public GameObject _gParticleWhileHitting;

	private Vector3 _vIncomingVelocity;
	private Vector3 _vInitialBallPositions;
	private GameManager _sGameManager;

	private Vector3 _initialBallPos;
	private PowerUpController sPowerUpController;
	private Vector3 mVBallCurrentVelocity;
	private bool mbIsSpliiterBall;
	private bool IsPausedAfterHitting;
	private TimerCount _BallLifeTime = new TimerCount();
	public bool _bHitted=false;

	private Vector3 mvTempPos=new Vector3();
	// Use this for initialization
	void Start () {
		_sGameManager = GameManager.instance;
		EventManager.Pause += new EventManager.GameEvent(Pause);
		EventManager.Resume += new EventManager.GameEvent(Resume);
		EventManager.Replay += new EventManager.GameEvent(Replay);
		EventManager.GameNextLevel += new EventManager.GameEvent(Replay);
		EventManager.Quit += new EventManager.GameEvent(Replay);
		sPowerUpController = _sGameManager.sPowerUpController; 
		
	  sPowerUpController =   _sGameManager.sPowerUpController;
        
		_tBall = transform;
		_initialBallPos = _tBall.position;

		// This check only works if SetForSplitterPower ran before Start, so that a splitter copy
		// is not counted as a new throw.
		if(!mbIsSpliiterBall)
		{
			_sGameManager._BallThrownCount++;
			_sGameManager.RemainingBallCalculation();
		}

		AnimationBoosting();
	}
	/// <summary>
	/// Scales the second-leg speeds in SlowDownBallMoveMent; AnimationBoosting raises it to 2.5.
	/// </summary>
	private float BallSlowMovementMul=1.4f;
	void FixedUpdate () 
	{
		if(_bReflet)
		{
			// Only y is stepped toward the pitch height; x and z are then recomputed from y on the
			// straight line from the start position to _tPitch.
			mvTempPos.Set(_tBall.position.x,Mathf.MoveTowards(_tBall.position.y,_tPitch.y,BallSpeedToThrow*Time.deltaTime),_tBall.position.z);
			_tBall.position=mvTempPos;
			
			mvTempPos.Set(LinearRelationValue(_initialBallPos.y,_initialBallPos.x,_tPitch.y,_tPitch.x,_tBall.position.y),_tBall.position.y,LinearRelationValue(_initialBallPos.y,_initialBallPos.z,_tPitch.y,_tPitch.z,_tBall.position.y));
			_tBall.position=mvTempPos; 	
			// Unity's Vector3 == tolerates tiny float differences, so the interpolated x and z
			// count as arrived once y reaches the pitch height.
			if(_tBall.position == _tPitch)
			{
				SoundManager.Instance.PlaySFX("April 1-Cricket sfx- -Ball bounce on the ground");
				_bReflet = false;
				_vInitialBallPositions = _tBall.position; 	
				rigidbody.isKinematic = true;
			}
		}
		
		// Second leg: the same y-driven interpolation, now from the bounce point toward
		// _vPositionToReach, stopping once the bat has hit.
		if(!_bReflet&&!_bHitted)
		{
			mvTempPos.Set(LinearRelationValue(_vInitialBallPositions.y,_vInitialBallPositions.x,_vPositionToReach.y,_vPositionToReach.x,_tBall.position.y),Mathf.MoveTowards(_tBall.position.y,_vPositionToReach.y,_fSpeed*Time.deltaTime),LinearRelationValue(_vInitialBallPositions.y,_vInitialBallPositions.z,_vPositionToReach.y,_vPositionToReach.z,_tBall.position.y));
			_tBall.position=mvTempPos;
			SlowDownBallMoveMent();
			// Reaching the target unhit resets the next power-up to NOTHING before the ball is
			// removed.
			if(_tBall.position == _vPositionToReach)
			{
				_sGameManager.SettingNextBallPowerUp(POWERUPTYPE.NOTHING);
				destoryBall();
			}
		}
		
		if(_BallLifeTime.isTimerRunning)
		{
			if(!_BallLifeTime.RunTimer())
			{
				destoryBall();
			}
		}
		
	}
	
	void AnimationBoosting()
	{
		if(_sGameManager.DoBoostAnimations)
		{
			BallSlowMovementMul = 2.5f;
		}
	}
	
	void SlowDownBallMoveMent()
	{
		// Between z 8.6 and 6.5 the speed goes from 3 to 2*mul, and between 6.5 and 5 from 2*mul
		// to 3*mul. With mul 1.4 that is 2.8 at z 6.5 and 4.2 at z 5; outside these bands the
		// speed is left unchanged.
		if((_tBall.position.z<8.6f)&&(_tBall.position.z>=6.5f))
		{
			_fSpeed = LinearRelationValue(8.6f,3f,6.5f,2f*BallSlowMovementMul,_tBall.position.z);
		}
		else if((_tBall.position.z<6.5f)&&(_tBall.position.z>=5f))
		{
			_fSpeed = LinearRelationValue(6.5f,2f*BallSlowMovementMul,5f,3f*BallSlowMovementMul,_tBall.position.z);
		}
	}

	public void HittedByBat()
	{

		rigidbody.isKinematic = false;

		Instantiate(_gParticleWhileHitting, transform.position, Quaternion.identity);
		
		_bHitted=true;
		
		// A swipe ending below x -15 plays bowler animation 1, and one from -15 up to 5 plays
		// animation 0; from 5 upward, none plays.
		if(_sGameManager._tswipeEndPos.position.x<-15f)
		{
			_sGameManager._sBowlerController.CallViewingAnimation(1);
		}
		else if((_sGameManager._tswipeEndPos.position.x>=-15f)&&(_sGameManager._tswipeEndPos.position.x<5f))
		{
			_sGameManager._sBowlerController.CallViewingAnimation(0);
		}
	}

	public void SetForSplitterPower()
	{
		_bReflet = false;
		_bHitted = true;
		mbIsSpliiterBall = true;
	}
	void OnTriggerEnter(Collider other)
	{	
		// Splitter copies neither report a hit nor start a lifetime.
		if(other.collider.tag=="Bat")
		{

			if(!mbIsSpliiterBall)
			{
				_sGameManager.hitBall();
				setLifeTimeForBall();
			}
		}   	
	}

	public void setLifeTimeForBall()
	{
		_BallLifeTime.isTimerRunning = true;
		_BallLifeTime.StartTimerValue = Time.time;
		_BallLifeTime.TimerNeededValue = _fBallLifeSpan;
	}
	
	void OnCollisionEnter(Collision other)
	{
		// Touching the ground during the first leg ends it the same way as reaching the pitch
		// point, but without the bounce sound.
		if(other.transform.name == "Ground")
		{
			if(_bReflet)
			{
				_bReflet = false;
				_vInitialBallPositions = _tBall.position;
				rigidbody.isKinematic = true;
			}
		}
	}

	public void destoryBall() {
		EventManager.Pause -= new EventManager.GameEvent(Pause);
		EventManager.Resume -= new EventManager.GameEvent (Resume);
		EventManager.Replay -= new EventManager.GameEvent (Replay);
		EventManager.GameNextLevel -= new EventManager.GameEvent (Replay);
		EventManager.Quit -= new EventManager.GameEvent (Replay);
		// With BOMB the object is not destroyed here; the power-up controller receives the ball's
		// transform instead.
		if(sPowerUpController.ePowerUpType==POWERUPTYPE.NOTHING)
		{
			Destroy(gameObject);
		}
		else if(sPowerUpController.ePowerUpType==POWERUPTYPE.BOMB)
		{
			
			sPowerUpController.BOMBPOWERHITTED(_tBall);
		}
		else if(sPowerUpController.ePowerUpType==POWERUPTYPE.SPLITTER)
		{
			Destroy(gameObject);
		}
		
	}

	/// <summary>
	/// Evaluates the line through (initX, initY) and (finalX, finalY) at CurrentXValue. For
	/// example, (8.6, 3) and (6.5, 2.8) at 7.55 give 2.9. Equal x values divide by zero.
	/// </summary>
	float LinearRelationValue(float initXValue,float initYValue,float finalXValue,float finalYValue,float CurrentXValue)
	{
		float slope = (finalYValue-initYValue)/(finalXValue-initXValue);
		float secondYValue = (slope*(CurrentXValue-initXValue))+initYValue;
		return secondYValue;
	}

	private void Pause()
	{
		// Only a moving ball saves its velocity and goes kinematic; disabling the component stops
		// FixedUpdate while paused.
		if(rigidbody.velocity.magnitude!=0)
		{
			mVBallCurrentVelocity = rigidbody.velocity;
			rigidbody.isKinematic = true;
			IsPausedAfterHitting = true;
		}
		
		this.enabled = false;
	}
	private void Resume()
	{
		if(IsPausedAfterHitting)
		{
			IsPausedAfterHitting = false;
			rigidbody.isKinematic=false;

			rigidbody.velocity = mVBallCurrentVelocity;
		}
		
		this.enabled = true;
	}
	private void Replay()
	{
		EventManager.Pause -= new EventManager.GameEvent(Pause);
		EventManager.Resume -= new EventManager.GameEvent (Resume);
		EventManager.Replay -= new EventManager.GameEvent (Replay);
		EventManager.GameNextLevel -= new EventManager.GameEvent (Replay);
		EventManager.Quit -= new EventManager.GameEvent (Replay);

		if (gameObject != null) {
			Destroy(gameObject);
		}
	}

}
