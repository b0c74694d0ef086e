/*
 * Drives a batsman model in one of two modes, chosen by _PlayerScreenType. In gameplay mode, game
 * events start a batting loop: a shot clip is chosen by index, then a delay timer leads to the
 * return-to-ground clip, and a shorter timer leads on to the head-up clip. In shop mode the script
 * creates its own camera, raycasts touches to pick the bat or the body, blends between poses with
 * coroutines that open or close the matching customization screens, zooms the field of view, and
 * rotates the model while it is dragged. mStrCurrentAnimation and mfAnimSpeed track the active
 * clip so that Pause and Resume can freeze it and restore its speed.
 */
using UnityEngine;
using System.Collections;

public class PlayerAnimControll : MonoBehaviour {

	public ePlayerScreenType _PlayerScreenType;
	public Transform _BatsmenMesh ,_BatMesh;
	float animationWaitingTime;
	TimerCount DelayTimerCount = new TimerCount();
	TimerCount TimeGapForHittingGround = new TimerCount();
	float initialDelayTime = 1.0f;
	/// <summary>
	/// Gates playHittingAnimation so that a new shot cannot begin until PlayHittingGroundAnimation
	/// sets this back to true.
	/// </summary>
	bool mIsIdle = true;
	GameManager sGameManager;
	string mStrCurrentAnimation;
	float mfAnimSpeed;

	public ePlayerStatusInShop _PlayerStatusInShop;
	public GameObject _CameraForPlayer;
	public Transform _BatsMenParentShop;
	
	Camera camToShop;
	Transform camTransform;
	InputHandler sInputHandler;
	GUIHandler sGUIHandler;
	float mfSpeedToReset = 5.0f;

	float mfInitialFOV  = 45.0f;
	float mfPlayerCustomizationFOV = 40.0f;
	float mfBatCustomizationFOV = 43.0f;
	float mfCamResetSpeed = 20.0f;

	Quaternion mqInitialRotation;

	Vector3 mvTempRotation = new Vector3(0,0,0);
	/// <summary>
	/// Scales drag rotation with screen width, taking 480 px as the base; a 960 px wide screen
	/// gives 600 × 2 = 1200.
	/// </summary>
	float mfMultiplicationFactorForRotation = 600 * (Screen.width / 480.0f);

	float mfStartingAnimSpeed = 2.0f;
	float mfOnDriveAnimSpeed = 2.0f;
	float mfStraightDriveAnimSpeed = 2.0f;
	float mfPullShotAnimSpeed = 2.0f;
	float mfBlendingToHittingGroundAnimSpeed = 4.0f;
	float mfHeadUpToBat = 2.0f;
	// Use this for initialization
	void Start () {
		sGameManager = GameManager.instance;
		sGUIHandler = sGameManager._sGUIHandler;
		ChangePlayerTexture();
		ChangeBatTexture();
		switch (_PlayerScreenType) {
		case ePlayerScreenType.ShopScreenPlayer:
			sInputHandler = sGameManager.transform.GetComponent<InputHandler>();
			camToShop = (Instantiate(_CameraForPlayer) as GameObject).camera;
			PlayPose1();
			// The starting rotation and field of view are kept so that shop mode can ease the
			// model and camera back to them. The camera's own FOV replaces the 45 default.
			mqInitialRotation = _BatsMenParentShop.rotation;
			mvTempRotation = _BatsMenParentShop.eulerAngles;
			sGUIHandler._BatsMenTransfrom = _BatsmenMesh;
			// The GUI gets the mesh and the child named "bat" so the customization screens can act
			// on them.
			sGUIHandler._BatTransfrom = transform.Find("bat");
			mfInitialFOV = camToShop.fieldOfView;
			break;
		case ePlayerScreenType.MainPlayer:
			EventManager.GameStart += startinHitting;
			EventManager.Pause += Pause;
			EventManager.Resume += Resume;
			EventManager.Replay += Replay;
			EventManager.Quit += Replay;
			EventManager.GameNextLevel += Replay;
			break;
		}
	}

	public void AnimationBoosting()
	{
		if(sGameManager.DoBoostAnimations == true)
		{
			// The speeds are multiplied by 110 × deltaTime. At deltaTime 0.02 this factor is 2.2,
			// so a speed of 2 becomes 4.4. Every call multiplies the current values again.
			float lfSpeedFactor = 110.0f * Time.deltaTime;
			mfStartingAnimSpeed = mfStartingAnimSpeed * lfSpeedFactor;
			mfOnDriveAnimSpeed = mfOnDriveAnimSpeed * lfSpeedFactor;
			mfStraightDriveAnimSpeed = mfStraightDriveAnimSpeed * lfSpeedFactor;
			mfPullShotAnimSpeed = mfPullShotAnimSpeed * lfSpeedFactor;
			mfBlendingToHittingGroundAnimSpeed = mfBlendingToHittingGroundAnimSpeed * lfSpeedFactor;
			mfHeadUpToBat = mfHeadUpToBat * lfSpeedFactor;
		}
	}

	void startinHitting()
	{
		animation["Starting"].speed = mfStartingAnimSpeed;
		animation.CrossFade("Starting");
		mStrCurrentAnimation = "Starting";
		mfAnimSpeed = mfStartingAnimSpeed;
		// After the opening clip, the delay timer leads to PlayHittingGroundAnimation, which
		// returns the batsman to the ready state.
		StartDelayTimer(initialDelayTime);
	}

	void FixedUpdate () {
		switch (_PlayerScreenType) {
		case ePlayerScreenType.MainPlayer:
			if (DelayTimerCount.isTimerRunning) {
				if(DelayTimerCount.RunTimer() == false)
				{
					PlayHittingGroundAnimation();
				}
			}
			
			if (TimeGapForHittingGround.isTimerRunning) {
				if(TimeGapForHittingGround.RunTimer() == false)
				{
					GoToHittingGround();
				}
			}
			break;
		case ePlayerScreenType.ShopScreenPlayer:
			switch (_PlayerStatusInShop) {
			case ePlayerStatusInShop.Nothing:
				checkForInput();
				// RotateTowards turns the model back toward its starting rotation by at most 5
				// degrees per fixed step. mvTempRotation is then synced so a later drag starts
				// from the current angle.
				_BatsMenParentShop.rotation = Quaternion.RotateTowards(_BatsMenParentShop.rotation,mqInitialRotation,mfSpeedToReset);
				mvTempRotation = _BatsMenParentShop.eulerAngles;
			
					camToShop.fieldOfView = Mathf.MoveTowards(camToShop.fieldOfView,mfInitialFOV,mfCamResetSpeed * Time.deltaTime);
			
					break;
				case ePlayerStatusInShop.SelectedBat:
					camToShop.fieldOfView = Mathf.MoveTowards(camToShop.fieldOfView,mfBatCustomizationFOV,mfCamResetSpeed * Time.deltaTime);
					break;
				case ePlayerStatusInShop.SelectedPlayer:
					if(sInputHandler.isTouchStationary())
					{
					// While isTouchStationary reports true, yaw falls by the horizontal touch
					// delta times the width-scaled factor, and MoveTowards caps the change at 1000
					// × deltaTime degrees per step.
					mvTempRotation.Set(mvTempRotation.x,
					                      Mathf.MoveTowards(mvTempRotation.y,(mvTempRotation.y - (sInputHandler.deltaXAndDeltaY().x * mfMultiplicationFactorForRotation * Time.deltaTime)),1000 * Time.deltaTime),mvTempRotation.z);
					    _BatsMenParentShop.eulerAngles = mvTempRotation;
					}
					    camToShop.fieldOfView = Mathf.MoveTowards(camToShop.fieldOfView,mfPlayerCustomizationFOV,mfCamResetSpeed * Time.deltaTime);
					  break;
			 }
			break;
		}
	}
	
	public void playHittingAnimation(int index)
	{
		if (mIsIdle == true) {
			mIsIdle = false;
			if(index == 1)
			{
				animation["OnDrive"].speed = mfOnDriveAnimSpeed;
				animation.CrossFade("OnDrive");
				mStrCurrentAnimation = "OnDrive";
				mfAnimSpeed = mfOnDriveAnimSpeed;
				// The wait is the clip length divided by its playback speed, so a 1.2 s clip at
				// speed 2 waits 0.6 s before the return to the ground pose.
				animationWaitingTime = animation["OnDrive"].length / mfOnDriveAnimSpeed;
			}else if(index == 2)
			{
				animation["StraightDrive"].speed = mfStraightDriveAnimSpeed;
				animation.CrossFade("StraightDrive");
				mStrCurrentAnimation = "StraightDrive";
				mfAnimSpeed = mfStraightDriveAnimSpeed;
				animationWaitingTime = animation["StraightDrive"].length / mfStraightDriveAnimSpeed;
			}else if(index == 3)
			{
				animation["PullShot"].speed = mfPullShotAnimSpeed;
				animation.CrossFade("PullShot");
				mStrCurrentAnimation = "PullShot";
				mfAnimSpeed = mfPullShotAnimSpeed;
				animationWaitingTime = animation["PullShot"].length / mfPullShotAnimSpeed;
			}
			// For an index other than 1 to 3, no clip changes, but the timer still starts with the
			// last waiting time.
			StartDelayTimer(animationWaitingTime);
		}
	}
	
	void PlayHittingGroundAnimation()
	{
		mIsIdle = true;
		animation["BlendingToHittingGround"].speed = mfBlendingToHittingGroundAnimSpeed;
		animation.CrossFade("BlendingToHittingGround");
		mStrCurrentAnimation = "BlendingToHittingGround";
		mfAnimSpeed = mfBlendingToHittingGroundAnimSpeed;
		// Clears the bat-swipe flag held in GameManager as the shot ends.
		sGameManager._bswipedBat = false;
		TimeGapForHittingGround.isTimerRunning = true;
		TimeGapForHittingGround.StartTimerValue = Time.time;
		// The head-up clip follows after one eighth of the blend clip's length, for example 0.1 s
		// for a 0.8 s clip.
		TimeGapForHittingGround.TimerNeededValue = (animation["BlendingToHittingGround"].length)/8;
	}
	
	void GoToHittingGround()
	{
		animation["HeadUpToBat"].speed = mfHeadUpToBat;
		animation.CrossFade("HeadUpToBat");
		mStrCurrentAnimation = "HeadUpToBat";
		mfAnimSpeed = mfHeadUpToBat;
	}

	void TimeOverInTimeMOde()
	{
		// A speed of -1 with Play, not CrossFade, runs the opening clip backwards from its current
		// state.
		animation["Starting"].speed = -1;
		animation.Play("Starting");
		mStrCurrentAnimation = "Starting";
		mfAnimSpeed = -1;
	}

	public void GameOverAnimation(int miAnimationIndex)
	{
		// New timer objects discard any pending return or head-up step, so the win or lose clip is
		// not overridden.
		DelayTimerCount = new TimerCount();
		TimeGapForHittingGround = new TimerCount();
		if(miAnimationIndex == 0)
		{
			animation["Loosing"].speed = 1;
			animation.CrossFade("Loosing");
			mStrCurrentAnimation = "Loosing";
			mfAnimSpeed = 1;
		}else if(miAnimationIndex == 1)
		{
			animation["Winning"].speed = 1;
			animation.CrossFade("Winning");
			mStrCurrentAnimation = "Winning";
			mfAnimSpeed = 1;
		}
	}

	void StartDelayTimer(float timedelay)
	{
		DelayTimerCount.isTimerRunning = true;
		DelayTimerCount.StartTimerValue = Time.time;
		DelayTimerCount.TimerNeededValue = timedelay;
	}

	public void ChangePlayerTexture()
	{
		// The texture is swapped only when the player manager holds one. selectedNothing calls
		// this again so changes made during customization show on the model.
		if(sGameManager.scrPlayerManager.PlayerTexture!= null)
			_BatsmenMesh.renderer.material.mainTexture = sGameManager.scrPlayerManager.PlayerTexture;
	}

	public void ChangeBatTexture()
	{
		if(sGameManager.scrPlayerManager.BatTexture != null)
			_BatMesh.renderer.material.mainTexture = sGameManager.scrPlayerManager.BatTexture;
	}

	void Pause()
	{
		// Setting speed to 0 freezes the clip in place, and mfAnimSpeed keeps the rate that Resume
		// restores.
		animation[mStrCurrentAnimation].speed = 0;
		enabled = false;
	}

	void Resume()
	{
		animation[mStrCurrentAnimation].speed = mfAnimSpeed;
		enabled = true;
	}
	
	/// <summary>
	/// Removes the same six subscriptions added in Start's gameplay branch. Removing a delegate
	/// that was never added does nothing, so a shop instance can also run this.
	/// </summary>
	void Replay()
	{
		EventManager.GameStart -= startinHitting;
		EventManager.Pause -= Pause;
		EventManager.Resume -= Resume;
		EventManager.Replay -= Replay;
		EventManager.Quit -= Replay;
		EventManager.GameNextLevel -= Replay;
		Destroy(gameObject);
	}
	
	void PlayPose1()
	{
		animation["Pose1"].speed = 1.5f;
		animation.CrossFade("Pose1");
	}
	void PlayPose2()
	{
		animation["Pose2"].speed = 1.5f;
		animation.CrossFade("Pose2");
		sGUIHandler.createPlayerCustomization();
	}

	void PlayPose3()
	{
		animation["Pose3"].speed = 1.5f;
		animation.CrossFade("Pose3");
		sGUIHandler.CreateBatsCustomization();
	}
	
	void PlayBlendFromPose1ToPose2()
	{
		animation["Pose1ToPose2"].speed = 1.0f;
		animation.CrossFade("Pose1ToPose2");
		// The coroutine waits one full clip length before settling into the target pose, and the
		// index picks that pose.
		StartCoroutine(PlayNextAnimAfterDelay(animation["Pose1ToPose2"].length,1));
	}
	
	void PlayBlendFromPose2ToPose1()
	{
		animation["Pose2ToPose1"].speed = 1.0f;
		animation.CrossFade("Pose2ToPose1");
		sGUIHandler.closeCustomization();
		StartCoroutine(PlayNextAnimAfterDelay(animation["Pose2ToPose1"].length,2));
	}

	void PlayBlendFromPose1ToPose3()
	{
		animation["Pose1ToPose3"].speed = 1.0f;
		animation.CrossFade("Pose1ToPose3");
		StartCoroutine(PlayNextAnimAfterDelay(animation["Pose1ToPose3"].length,3));
	}
	
	void PlayBlendFromPose3ToPose1()
	{
		animation["Pose3ToPose1"].speed = 1.0f;
		animation.CrossFade("Pose3ToPose1");
		sGUIHandler.closeCustomization();
		StartCoroutine(PlayNextAnimAfterDelay(animation["Pose3ToPose1"].length,2));
	}
	
	/// <summary>
	/// Index 1 leads to Pose2, which opens player customization. Index 2 leads back to Pose1. Index
	/// 3 leads to Pose3, which opens bat customization.
	/// </summary>
	IEnumerator PlayNextAnimAfterDelay(float delayTime,int miNextAnimIndex)
	{
		yield return new WaitForSeconds(delayTime);
		if(miNextAnimIndex == 1)
		{
			PlayPose2();
		}else if(miNextAnimIndex == 2)
		{
			PlayPose1();
		}else if(miNextAnimIndex == 3)
		{
			PlayPose3();
		}
	}
	
	void selectedPlayer()
	{
		_PlayerStatusInShop = ePlayerStatusInShop.SelectedPlayer;
		PlayBlendFromPose1ToPose2();
	}
	
	void selectedBat()
	{
		_PlayerStatusInShop = ePlayerStatusInShop.SelectedBat;
		PlayBlendFromPose1ToPose3();
	}
	
	/// <summary>
	/// prevAnimIndex 1 means the model is leaving the player pose, and 2 means it is leaving the
	/// bat pose. Any other value only resets state and textures.
	/// </summary>
	public void selectedNothing(int prevAnimIndex)
	{
		ChangePlayerTexture();
		ChangeBatTexture();
		_PlayerStatusInShop = ePlayerStatusInShop.Nothing;

		if(prevAnimIndex == 1)
		{
			PlayBlendFromPose2ToPose1();
		}else if(prevAnimIndex == 2)
		{
			PlayBlendFromPose3ToPose1();
		}
	}
	
	void checkForInput()
	{

		// Selection happens on touch end. The ray from the shop camera reaches 5 units and matches
		// hit objects by name.
		if(sInputHandler.isTouchEnded())
		{
			ray = camToShop.ScreenPointToRay(sInputHandler.touchPositions());
			if(Physics.Raycast(ray, out hit,5.0f) && hit.transform != null)
			{
				if(hit.transform.name == "bat")
				{
					selectedBat();
				}else if(hit.transform.name == "Bip001")
				{
					selectedPlayer();
				}
			}
		}
	}
	RaycastHit hit;
	Ray ray;
	public void destroyInShop()
	{
		// The shop camera was instantiated as a separate object, so it must be destroyed along
		// with the model.
		Destroy(camToShop.gameObject);
		Destroy(gameObject);
	}
}
