/*
 * Runs a bowler through a per-delivery state machine in FixedUpdate. WAITINGBEFORETHOWING starts
 * the throwing clip, and THROWING slides the bowler from StartingPosToRun to EndingPosToRun in
 * step with the clip's time, creating one ball along the way. WAITINGAFTERTHROWING starts a
 * one-second TimerCount, and when it expires GOINGBACK moves the bowler back before waiting again.
 * Awake picks the height and texture by GameManager's country. EventManager's Pause and Resume
 * freeze and restore the current clip and the component, while Replay, Quit and GameNextLevel
 * unsubscribe the handlers and destroy the object.
 */
using UnityEngine;

public class BowlerController : MonoBehaviour {

	/// <summary>
	/// INSTANTIATED has no case in FixedUpdate, so the bowler idles until EnableBowling moves it
	/// on.
	/// </summary>
	public enum BOWLINGSTATES{
		INSTANTIATED,
		WAITINGBEFORETHOWING,
		THROWING,
		WAITINGAFTERTHROWING,
		GOINGBACK,
		GAMEOVER
	};
	
	public BOWLINGSTATES  _eBOWLINGSTATES;

	//variables to Throw Ball
	public float _BallThrowTime = 1.0f;
	/// <summary>
	/// Limits CreateBall to one ball per delivery: it is cleared when the ball is created and set
	/// again only in resetBallCreatingCnditions when the level check passes.
	/// </summary>
	private bool _bCreateBall = true;
	public GameObject _GBall_Prefab;
	public GameObject _gBall;
	public GameObject _gBallInstantiationPoint;

	//this is the fixed time where this guy is supposed to stop
	public float _WaitingEventTimeAfterThrowing = 4.5f;
	//this is the fixed time where the player waits after shooting.
	public float _WaitingEventTimeAfterGoingBack = 1.0f;

	//Animation Attributes
	public Transform _tBolwerTransform;
	
	public Texture IndianBolwerTexture;
	public Texture WIBowlerTexture;
	public Texture SABowlerTexture;

	/// <summary>
	/// Makes WaitAfterThrowing start its timer only once per delivery; startRunningBack clears it.
	/// </summary>
	private bool goingBackCalled;
	private bool mbEnabledBeforePause;
	private GameManager sGameManager;

	/// <summary>
	/// Per-country heights applied in Awake; the x and z positions stay where the object was
	/// placed.
	/// </summary>
	private float BowlerYPosinSA = -0.8f;
	private float BowlerYPosinWI = -0.9f;
	private float BowlerYPosinInd = -0.95f;

	public float _SpeedToMove = 7f;
	
	private string mStrCurrentAnimation;
	private float mfAnimSpeed;

	/// <summary>
	/// The clip time at which the run-up ends; MoveForward clamps to it, so the bowler stops
	/// exactly at EndingPosToRun.
	/// </summary>
	private float mfThrowingTime = 1.517f;
	public Vector3 StartingPosToRun;
	public Vector3 EndingPosToRun;
	private float mfRunningBackTime = 3.3f;

	
	/// <summary>
	/// The run back maps clip time from this value up to mfRunningBackTime; before this time the
	/// bowler stands still.
	/// </summary>
	private float mfRunningBackStarted = 1.0f;


	private float mfIdleAnimSpeed = 1f;

	private float mfThrowingAnimSpeed = 1.5f;
	private float mfGoingBackAnimSpeed = 3.0f;


	private float mfCurThrowingTime;
	private float mfCurGoingBackTime;

	

	private Vector3 mvCalculatedBowlerPos;


	private Transform mtTransform;


	void Awake()
	{
		// GameManager.instance is read immediately, so it must already exist when this Awake runs.
		sGameManager = GameManager.instance;

		// Every handler added here is removed in Replay before the object is destroyed.
		EventManager.Pause += Pause;
		EventManager.Resume += Resume;
		EventManager.Replay += Replay;
		EventManager.Quit += Replay;
		EventManager.GameNextLevel += Replay;

		mtTransform = this.transform;

		//select bowler on the basis of country

		switch(sGameManager._eCOUNTRY)
		{
		case COUNTRY.SA:
			this.transform.position = new Vector3(this.transform.position.x, 
			                                      BowlerYPosinSA,this.transform.position.z);
			_tBolwerTransform.renderer.material.mainTexture = SABowlerTexture;
			break;
		case COUNTRY.WI:
			this.transform.position = new Vector3(this.transform.position.x, 
			                                      BowlerYPosinWI,this.transform.position.z);
			_tBolwerTransform.renderer.material.mainTexture = WIBowlerTexture;
			break;
		case COUNTRY.IND:
			this.transform.position = new Vector3(this.transform.position.x, 
			                                      BowlerYPosinInd,this.transform.position.z);
			_tBolwerTransform.renderer.material.mainTexture = IndianBolwerTexture;
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Applies only when GameManager asks for boosting. It shortens the timings and multiplies all
	/// three clip speeds by 130 times this step's deltaTime; for example, a 0.02 s step gives a
	/// factor of 2.6, so a throwing speed of 1.5 becomes 3.9. Each call multiplies the speeds
	/// again.
	/// </summary>
	public void AnimationBoosting()
	{
		if(sGameManager.DoBoostAnimations)
		{
			float lfSpeedFactor = 130.0f * Time.deltaTime;
			
			mfThrowingTime = 1.503f;
			mfRunningBackTime = 3.32f;
			
			mfRunningBackStarted = 0.7f;
			
			_WaitingEventTimeAfterGoingBack = 3.6f;
			mfIdleAnimSpeed *= lfSpeedFactor;
			mfThrowingAnimSpeed *= lfSpeedFactor;
			mfGoingBackAnimSpeed *= lfSpeedFactor;
		}
	}
	
	public void EnableBowling()
	{
		// The ball count is updated before the state change lets the next FixedUpdate start the
		// run-up.
		sGameManager.RemainingBallCalculation();
		
		_eBOWLINGSTATES = BOWLINGSTATES.WAITINGBEFORETHOWING;
	}
	
	void FixedUpdate()
	{
		// The delay after the throw is checked on every step in any state, and startRunningBack
		// runs when RunTimer returns false.
		if(DelayTimerCountInGame.isTimerRunning)
		{
			if(DelayTimerCountInGame.RunTimer() == false)
			{
				startRunningBack();
			}
		}

		switch(_eBOWLINGSTATES)
		{
		case BOWLINGSTATES.WAITINGBEFORETHOWING:
			startRunning();
			break;

		case BOWLINGSTATES.THROWING:
			ThrowAnimationCheck();
			MoveForward();
			break;
			
		case BOWLINGSTATES.WAITINGAFTERTHROWING:
			WaitAfterThrowing();
			break;
			
		case BOWLINGSTATES.GOINGBACK:
			checkBackRunningAnimation();
			MoveBack();
			break;

		case BOWLINGSTATES.GAMEOVER:
			// Idle is reapplied on every step, and recording it lets Pause and Resume freeze and
			// restore it.
			animation["Idle"].speed = mfIdleAnimSpeed;
			mStrCurrentAnimation = "Idle";
			mfAnimSpeed = mfIdleAnimSpeed;
			animation.CrossFade("Idle");
			break;
			
		default:
			break;
		}

	}
	
	/// <summary>
	/// Replaced with a new instance on each delivery in WaitAfterThrowing.
	/// </summary>
	TimerCount DelayTimerCountInGame = new TimerCount();


	void startRunning()
	{
		// The state switches to THROWING in the same step, so this setup runs once per delivery.
		animation.Stop();
		animation["ThrowingAnimation"].speed = mfThrowingAnimSpeed;
		animation.CrossFade("ThrowingAnimation");
		mStrCurrentAnimation = "ThrowingAnimation";
		mfAnimSpeed = mfThrowingAnimSpeed;
		
		resetBallCreatingCnditions();
		
		
		_eBOWLINGSTATES = BOWLINGSTATES.THROWING;
	}


	
	
	void ThrowAnimationCheck(){


		// Creating the ball takes priority over the end check on the same step. With the field
		// defaults, the ball appears after 1.0 s of clip time and the throw ends at 4.5 s.
		if(animation["ThrowingAnimation"].time > _BallThrowTime && _bCreateBall == true)
		{
			CreateBall();
		}
		else if(animation["ThrowingAnimation"].time >= _WaitingEventTimeAfterThrowing)
		{
			_eBOWLINGSTATES = BOWLINGSTATES.WAITINGAFTERTHROWING;
			

		}
		

	}
	
	
	void WaitAfterThrowing()
	{
		if(!goingBackCalled)
		{
			DelayTimerCountInGame = new TimerCount();
			DelayTimerCountInGame.isTimerRunning = true;
			DelayTimerCountInGame.StartTimerValue = Time.time;
			DelayTimerCountInGame.TimerNeededValue = 1.0f;
			goingBackCalled = true;
		}
	}
	
	
	void startRunningBack()
	{
		animation["GoingBack"].speed = mfGoingBackAnimSpeed;

		animation.CrossFade("GoingBack");
		mStrCurrentAnimation = "GoingBack";
		mfAnimSpeed = mfGoingBackAnimSpeed;
		_eBOWLINGSTATES = BOWLINGSTATES.GOINGBACK;
		goingBackCalled = false;
		// The HUD tabs hidden here are shown again by resetBallCreatingCnditions.
		sGameManager._sGUIHandler._GamePlayHUDManager.deactivateTabs();
	}

	/// <summary>
	/// Index 0 plays 90Turn and index 1 plays 45Turn; any other index does nothing.
	/// </summary>
	public void CallViewingAnimation(int miViweAnimationIndex)
	{
		if(miViweAnimationIndex == 0)
		{
			animation["90Turn"].speed = 1f;
			
			animation.CrossFade("90Turn");

			mStrCurrentAnimation = "90Turn";
			mfAnimSpeed = 1f;
		}
		else if(miViweAnimationIndex == 1)
		{
		
			animation["45Turn"].speed = 1f;
			
			animation.CrossFade("45Turn");
			
			
			mStrCurrentAnimation = "45Turn";
			mfAnimSpeed = 1f;
		}
	}

	void checkBackRunningAnimation()
	{
		// A time of zero means GoingBack has not advanced, so it is started again; otherwise the
		// state waits until the time reaches _WaitingEventTimeAfterGoingBack, which is 1.0 by
		// default and 3.6 when boosted.
		if(animation["GoingBack"].time == 0f)
		{	
			startRunningBack();
		}
		else if(animation["GoingBack"].time >= _WaitingEventTimeAfterGoingBack)
		{	
			_eBOWLINGSTATES = BOWLINGSTATES.WAITINGBEFORETHOWING;
		}

	}
	

	
	void resetBallCreatingCnditions()
	{
		// The score status resets on every delivery, but a new ball, the objective popup and the
		// HUD tabs come only when GameManager's level check flag is set.
		sGameManager.scoreStatus = 0;
		
		if(sGameManager.BoolLevelAchievedChecked)
		{
			sGameManager.PopUpScreenManager.LoadScreen("ObjectivePopupScreen");
            _bCreateBall = true;
			_gBallInstantiationPoint.SetActive(true);

			sGameManager._sGUIHandler._GamePlayHUDManager.activateTabs();
		}
	}
	
	public void CreateBall()
	{
		// Clearing the flag first stops ThrowAnimationCheck from creating a second ball on later
		// steps.
		_bCreateBall = false;
		_gBallInstantiationPoint.SetActive(false);

		// The chosen power-up type is copied to the controller before the ball exists.
		sGameManager.sPowerUpController.ePowerUpType = sGameManager.SetPowerUpType;

		_gBall = Instantiate(_GBall_Prefab, _gBallInstantiationPoint.transform.position, Quaternion.identity) as GameObject;	
	}

	private void TimeOverInTimeMode()
	{
		gameObject.SetActive(false);
	}

	public void GameOverAnimation(int miAnimationIndex)
	{
		if(miAnimationIndex == 0)
		{	
			animation["Loosing"].speed = 1f;
			
			animation.CrossFade("Loosing");
			
			mStrCurrentAnimation = "Loosing";
			mfAnimSpeed = 1f;
		}
		else if(miAnimationIndex == 1)
		{
			animation["Winning"].speed = 1f;
			
			animation.CrossFade("Winning");

			mStrCurrentAnimation = "Winning";
			mfAnimSpeed = 1f;
		}

		// Disabling the component stops FixedUpdate, so the state machine cannot override the end
		// animation.
		enabled = false;
	}
	
	private void MoveForward()
	{
		// Clip time drives position: z is interpolated from StartingPosToRun.z at time 0 to
		// EndingPosToRun.z at mfThrowingTime, and x is then read off the line between the two
		// points at that z. For example, with a start z of 10 and an end z of 0, time 0.7585 gives
		// z = 5.
		mfCurThrowingTime = animation["ThrowingAnimation"].time;

		if (mfCurThrowingTime > mfThrowingTime)
		{
			mfCurThrowingTime = mfThrowingTime;
		}
		
		mvCalculatedBowlerPos.z = LinearRelationValue(0f,StartingPosToRun.z,mfThrowingTime,EndingPosToRun.z,mfCurThrowingTime);
		mvCalculatedBowlerPos.x = LinearRelationValue(StartingPosToRun.z,StartingPosToRun.x,EndingPosToRun.z,EndingPosToRun.x,mvCalculatedBowlerPos.z);
		// The height set for the country in Awake is kept.
		mvCalculatedBowlerPos.y = mtTransform.position.y;
		
		mtTransform.position = mvCalculatedBowlerPos;
	}
	
	private void MoveBack()
	{
		mfCurGoingBackTime = animation["GoingBack"].time;
		if(mfCurGoingBackTime > mfRunningBackStarted)
		{
			if(mfCurGoingBackTime > mfRunningBackTime)
			{
				mfCurGoingBackTime = mfRunningBackTime;
			}
			
			// With the defaults, time 2.15 falls halfway between 1.0 and 3.3, which puts z midway
			// from EndingPosToRun back to StartingPosToRun.
			mvCalculatedBowlerPos.z = LinearRelationValue(mfRunningBackStarted,EndingPosToRun.z,mfRunningBackTime,StartingPosToRun.z,mfCurGoingBackTime);
			mvCalculatedBowlerPos.x = LinearRelationValue(StartingPosToRun.z,StartingPosToRun.x,EndingPosToRun.z,EndingPosToRun.x,mvCalculatedBowlerPos.z);
			mvCalculatedBowlerPos.y = mtTransform.position.y;
			
			mtTransform.position = mvCalculatedBowlerPos;
		}
	}

	void Pause()
	{
		if (mStrCurrentAnimation != null)
		{
			// A speed of 0 freezes the clip on its current frame, so Resume continues from the
			// same frame.
			this.animation[mStrCurrentAnimation].speed = 0;
		}

		// Resume gives this back, so a bowler that game over stopped stays stopped.
		mbEnabledBeforePause = enabled;
		enabled = false;
	}

	void Resume()
	{
		if (mStrCurrentAnimation != null)
		{
			animation[mStrCurrentAnimation].speed = mfAnimSpeed;
		}

		enabled = mbEnabledBeforePause;
	}

	void Replay()
	{
		EventManager.Pause -= Pause;
		EventManager.Resume -= Resume;
		EventManager.Replay -= Replay;
		EventManager.Quit -= Replay;
		EventManager.GameNextLevel -= Replay;
		
		Destroy(gameObject);
	}
	
	private float LinearRelationValue( float initXValue, float initYValue, float finalXValue, float finalYValue, float CurrentXValue)
	{
		// Evaluates the line through the two points at CurrentXValue; equal x endpoints would
		// divide by zero, so StartingPosToRun.z and EndingPosToRun.z must differ.
		float lfSlope = (finalYValue - initYValue) / (finalXValue - initXValue);
		float lfReturnValue = lfSlope * (CurrentXValue - initXValue) + initYValue;

		return lfReturnValue;
	}
}
