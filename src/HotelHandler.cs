/*
 * Runs four hotel street objects chosen by _eHOTELELEMENTTYPE. A DOOR cycles on its own timer: it
 * swings open toward 65 degrees, asks the street handler for a man target, then after 4 seconds
 * starts closing for 1 second before reopening. A CLOUD9 board blinks between two materials once
 * GameStart fires; a hit stops the blinking, knocks it loose and adds to a shared count that pays
 * two bonuses at the street's total. A CHIMNEY hit plays its parent's animation and, 0.4 seconds
 * later, launches a random bonus into one of four tracked slots; HOTEL and DOOR hits go to
 * AnimationCheck.
 */
using UnityEngine;
using System.Collections;

public class HotelHandler : SAScoringObjects
{
	public HOTELELEMENTTYPE _eHOTELELEMENTTYPE;
	public System.Collections.Generic.List<BONUSVALUES> BonusValue;
	public Material _glowMaterial,_offMaterial;
	public float _fdelayTime;
	int _ncountIndex;
	/// <summary>
	/// closingAngle is private and unassigned, so it keeps its default 0 and the door shuts to
	/// local y 0.
	/// </summary>
	private float openAngle=65,closingAngle,mOpeningTime=4,mClosingTime=1;
	/// <summary>
	/// 1 means the next timer expiry starts closing, 2 means it starts opening; changeState flips
	/// it.
	/// </summary>
	int mDoorStateIndex=1;
	Transform mytransform;
	TimerCount DoorTimerCount;
	bool mIsChangeMaterial=false;
	private Vector3 mGenerationPointForChimney=new Vector3(-13.3f,4.5f,23),
	mRoationInPointForChimney=new Vector3(0,-40,-90);
	/// <summary>
	/// Tracks up to four chimney bonuses, one per BonusValue target; a destroyed object compares
	/// equal to null, freeing its slot.
	/// </summary>
	private System.Collections.Generic.List<GameObject> gBonusObjGenertated=new System.Collections.Generic.List<GameObject>();
	
	//bonus for cloud 9
	private Vector3 mVGenerationPointForCloud9Bonus1=new Vector3(-5.5f,5.5f,25),
	mVGenerationPointForCloud9Bonus2=new Vector3(-5.5f,9.5f,25),
	mVRotationforCloud9Bonus1=new Vector3(0,0,270),
	mVRotationforCloud9Bonus2=new Vector3(0,0,270);
	
	TimerCount InstantiatingScoreTimer=new TimerCount();
	
	//temp vectors
	Vector3 mvTempAngles=new Vector3(0,0,0);
	
	void Start ()
	{
		InitElements();
		mytransform=transform;
		DoorTimerCount=new TimerCount();
		
		if(_eHOTELELEMENTTYPE==HOTELELEMENTTYPE.CLOUD9)
		{
			// CLOUD9 stays in its initial state until GameStart; removing the handler in OnDestroy
			// for other types does nothing.
			EventManager.GameStart+=gameplayevent;
		}
		else if(_eHOTELELEMENTTYPE==HOTELELEMENTTYPE.DOOR)
		{
			// Doors begin in scoring state, so they start opening at once and the open timer
			// starts now.
			_objectsState=ObjectsState._scoringState;
			if(_eHOTELELEMENTTYPE==HOTELELEMENTTYPE.DOOR)
			{
				StartDoorTimer(mOpeningTime);
			}
		}
	}
	
	void gameplayevent()
	{
		_objectsState=ScoringObjectsUtiliser.ObjectsState._scoringState;
	}
	
	void OnDestroy()
	{
		EventManager.GameStart-=gameplayevent;
	}
	
	void FixedUpdate()
	{
		if(_eHOTELELEMENTTYPE==HOTELELEMENTTYPE.DOOR)
		{
			switch(_objectsState)
			{
			case ObjectsState._scoringState:
				
				// Eases local y toward openAngle by _fSpeedToRotate degrees per second; reaching
				// it moves the door to initialised state, so createManTarget fires once per
				// opening.
				mvTempAngles.Set(mytransform.localEulerAngles.x,Mathf.MoveTowards(mytransform.localEulerAngles.y,openAngle,_fSpeedToRotate*Time.deltaTime),mytransform.localEulerAngles.z);
				mytransform.localEulerAngles=mvTempAngles;
				
				if(Mathf.Approximately(mytransform.localEulerAngles.y,openAngle))
				{
					_sSAStreetHandler.createManTarget();
					_objectsState=ObjectsState._initialisedState;
				}
				break;
			case ObjectsState._destroyingstate:
				
				mvTempAngles.Set(mytransform.localEulerAngles.x,Mathf.MoveTowards(mytransform.localEulerAngles.y,closingAngle,_fSpeedToRotate*Time.deltaTime),mytransform.localEulerAngles.z);
				mytransform.localEulerAngles=mvTempAngles;
				
				if(Mathf.Approximately(mytransform.localEulerAngles.y,closingAngle))
				{
					_objectsState=ObjectsState._initialisedState;
				}
				break;
			}
			// The timer runs apart from the swing, so with a slow _fSpeedToRotate the door can
			// start closing before it reaches 65.
			if(DoorTimerCount.isTimerRunning)
			{
				if(!DoorTimerCount.RunTimer())
				{
					changeState();
				}
			}
		}
		else if(_eHOTELELEMENTTYPE==HOTELELEMENTTYPE.CLOUD9)
		{
			// mIsChangeMaterial lets only one changematerial coroutine run, so the board toggles
			// at most once per 0.3 seconds instead of starting one per physics step.
			if(_objectsState==ObjectsState._scoringState && mIsChangeMaterial==false)
			{
				StartCoroutine(changematerial());
			}
		}
		if(InstantiatingScoreTimer.isTimerRunning)
		{
			if(!InstantiatingScoreTimer.RunTimer())
			{
				instantiateScoringObject();
			}
		}
	}
	
	void StartDoorTimer(float neededTime)
	{
		DoorTimerCount.isTimerRunning=true;
		DoorTimerCount.StartTimerValue=Time.time;
		DoorTimerCount.TimerNeededValue=neededTime;
	}
	
	void changeState()
	{
		if(mDoorStateIndex==1)
		{
			_objectsState=ObjectsState._destroyingstate;
			mDoorStateIndex=2;
			StartDoorTimer(mClosingTime);
		}
		else if(mDoorStateIndex==2)
		{
			_objectsState=ObjectsState._scoringState;
			mDoorStateIndex=1;
			StartDoorTimer(mOpeningTime);
		}
	}
	
	void OnCollisionEnter(Collision other)
	{
		if(other.transform.name=="BallTest(Clone)")
		{
			other.transform.GetComponent<BallScriptTest>().destoryBall();
			if(sPowerUpController.ePowerUpType==POWERUPTYPE.NOTHING)
			{
				CollidedThis(other.transform,other.contacts[0].point,POWERUPTYPE.NOTHING);
			}
		}
	}
	
	public override void CollidedThis (Transform other, Vector3 PointCollided, POWERUPTYPE _curPowerUp)
	{
		// CHIMNEY shows no text, and CLOUD9 shows its own multiplied text in checkCountStatus.
		if(_eHOTELELEMENTTYPE!=HOTELELEMENTTYPE.CHIMNEY && _eHOTELELEMENTTYPE!=HOTELELEMENTTYPE.CLOUD9)
		{
			_sBonusObjectCreator.createScoreText(scoreToBeAdded,PointCollided,Color.white);
		}
		
		if(_curPowerUp==POWERUPTYPE.NOTHING)
		{
			switch(_eHOTELELEMENTTYPE)
			{
			case HOTELELEMENTTYPE.CLOUD9:
				SoundManager.Instance.PlaySFX("April 1-Cricket sfx- west indies&south africa -ball hit by cloud 9 board");
				// Only the first hit while scoring counts; the destroying state set here also
				// stops the blinking. The physical push below happens on every hit.
				if(_objectsState==ObjectsState._scoringState)
				{
					Instantiate(ParticalForDestroying,PointCollided,Quaternion.identity);
					_objectsState=ObjectsState._destroyingstate;
					sGameManager.Cloud9hitStatus=1;
					checkCountStatus();
				}
				rigidbody.isKinematic=false;
				rigidbody.AddForceAtPosition(new Vector3(0,5,5),PointCollided,ForceMode.VelocityChange);
				break;
			case HOTELELEMENTTYPE.CHIMNEY:
				SoundManager.Instance.PlaySFX("April 1-Cricket sfx- west indies -Brick hit with expanding effect");
				StartInstantiatingTimer();
				playchimneyanimation();
				break;
			case HOTELELEMENTTYPE.HOTEL:
				SoundManager.Instance.PlaySFX("April 1-Cricket sfx- west indies -ball hit on tent");
				transform.parent.parent.GetComponent<AnimationCheck>().HittedThis();
				break;
			case HOTELELEMENTTYPE.DOOR:
				transform.parent.parent.GetComponent<AnimationCheck>().HittedThis();
				break;
			}
		}
		else if(_curPowerUp==POWERUPTYPE.BOMB)
		{
			switch(_eHOTELELEMENTTYPE)
			{
			case HOTELELEMENTTYPE.CLOUD9:
				SoundManager.Instance.PlaySFX("April 1-Cricket sfx- west indies&south africa -ball hit by cloud 9 board");
				
				if(_objectsState==ObjectsState._scoringState)
				{
					_objectsState=ObjectsState._destroyingstate;
					sGameManager.Cloud9hitStatus=1;
					checkCountStatus();
				}
				rigidbody.isKinematic=false;
				rigidbody.AddForceAtPosition(new Vector3(0,5,5),PointCollided,ForceMode.VelocityChange);
				break;
			case HOTELELEMENTTYPE.CHIMNEY:
				StartInstantiatingTimer();
				SoundManager.Instance.PlaySFX("April 1-Cricket sfx- west indies -Brick hit with expanding effect");
				playchimneyanimation();
				break;
			case HOTELELEMENTTYPE.HOTEL:
				transform.parent.parent.GetComponent<AnimationCheck>().HittedThis();
				break;
			case HOTELELEMENTTYPE.DOOR:
				transform.parent.parent.GetComponent<AnimationCheck>().HittedThis();
				break;
			}
		}
	}
	
	public void playchimneyanimation()
	{
		Transform parent=mytransform.parent;
		parent.animation["Take 001"].speed=2;
		parent.animation.CrossFade("Take 001");
	}
	
	void StartInstantiatingTimer()
	{
		InstantiatingScoreTimer.isTimerRunning=true;
		InstantiatingScoreTimer.StartTimerValue=Time.time;
		InstantiatingScoreTimer.TimerNeededValue=0.4f;
	}
	
	void instantiateScoringObject()
	{
		// Each bonus starts at the fixed chimney point aimed at BonusValue[0]'s point with a
		// random type; the slot logic below may retarget it.
		GameObject gtemp=_sBonusObjectCreator.createObject(mGenerationPointForChimney,BonusValue[0]._GenerationPoint,mRoationInPointForChimney,BonusValue[Random.Range(0,BonusValue.Count)]._BonusType,0);
		if(ParticalForDestroying!=null)
			Instantiate(ParticalForDestroying,new Vector3(mGenerationPointForChimney.x,mGenerationPointForChimney.y+1.5f,mGenerationPointForChimney.z),Quaternion.identity);
		// The first four spawns fill slots 0 to 3 and aim at BonusValue[0..3], so BonusValue needs
		// at least four entries. Later spawns take the first destroyed slot; slot 0 keeps its
		// BonusValue[0] aim. If all four are alive, the new object stays untracked and aimed at
		// BonusValue[0].
		if(gBonusObjGenertated.Count<4)
		{
			gtemp.transform.GetChild(0).GetComponent<BonusObjectHandler>()._targetPos=BonusValue[gBonusObjGenertated.Count]._GenerationPoint;
			gBonusObjGenertated.Add(gtemp);
		}
		else if(gBonusObjGenertated[0]==null)
		{
			gBonusObjGenertated[0]=gtemp;
		}
		else if(gBonusObjGenertated[1]==null)
		{
			gBonusObjGenertated[1]=gtemp;
			gtemp.transform.GetChild(0).GetComponent<BonusObjectHandler>()._targetPos=BonusValue[1]._GenerationPoint;
		}
		else if(gBonusObjGenertated[2]==null)
		{
			gBonusObjGenertated[2]=gtemp;
			gtemp.transform.GetChild(0).GetComponent<BonusObjectHandler>()._targetPos=BonusValue[2]._GenerationPoint;
		}
		else if(gBonusObjGenertated[3]==null)
		{
			gBonusObjGenertated[3]=gtemp;
			gtemp.transform.GetChild(0).GetComponent<BonusObjectHandler>()._targetPos=BonusValue[3]._GenerationPoint;
		}
	}
	
	IEnumerator changematerial()
	{
		mIsChangeMaterial=true;
		yield return new WaitForSeconds(0.3f);
		// Even counts set the off material and odd counts the glow material, so successive runs
		// alternate.
		if(_ncountIndex%2==0)
		{
			mytransform.GetChild(0).transform.GetComponent<MeshRenderer>().material=_offMaterial;
		}
		else
		{
			mytransform.GetChild(0).transform.GetComponent<MeshRenderer>().material=_glowMaterial;
		}
		_ncountIndex++;
		mIsChangeMaterial=false;
	}
	
	void checkCountStatus()
	{
		// The count lives on the street handler and is shared by all boards; text scales with it,
		// e.g. scoreToBeAdded 100 on the third hit shows 300.
		_sSAStreetHandler.Cloud9CountStatus++;
		_sBonusObjectCreator.createScoreText(scoreToBeAdded*_sSAStreetHandler.Cloud9CountStatus,mytransform.position,Color.white);
		// Reaching Cloud9Total resets the count to 0 and spawns a 10000-score and an add-5-balls
		// bonus, each created at its own final point.
		if(_sSAStreetHandler.Cloud9CountStatus==_sSAStreetHandler.Cloud9Total)
		{
			_sSAStreetHandler.Cloud9CountStatus=0;
			_sBonusObjectCreator.createObject(mVGenerationPointForCloud9Bonus1,mVGenerationPointForCloud9Bonus1,mVRotationforCloud9Bonus1,BONUSAMOUNTTYPE._10000score,0.0f);
			_sBonusObjectCreator.createObject(mVGenerationPointForCloud9Bonus2,mVGenerationPointForCloud9Bonus2,mVRotationforCloud9Bonus2,BONUSAMOUNTTYPE._Add5Balls,0.0f);
		}
	}
	
	[System.Serializable]
	public class BONUSVALUES
	{
		public Vector3 _GenerationPoint;
		public BONUSAMOUNTTYPE _BonusType;
	}
	
	public enum HOTELELEMENTTYPE{HOTEL,CLOUD9,DOOR,CHIMNEY}
}
