/*
 * Runs a windmill made of a center, blades and a tower, chosen by _eMILLOBJECTS. The center spins
 * at a speed multiplier that, from GameStart on, decays to 1 and jumps back to 10 when hit. Each
 * blade hit is counted once on the street handler, then the blade is detached, flung by physics
 * and destroyed 1.5 seconds later. The last blade triggers FanChainCompletionBonus, and a later
 * center hit spawns a 1000-score bonus.
 */
using UnityEngine;
using System.Collections;

public class MillFanHandler : SAScoringObjects
{
	public MILLOBJECTS _eMILLOBJECTS;
	Transform mytransform;
	GameObject gBonusObjGenerated;
	
	float mSpeedMultiplier=10,
	mSpeedToReduce=2,
	mMaxMulValue=10,
	mSpeedToInc=50;
	
	Vector3 mBonusPositionToGenerate=new Vector3(-13f,15,30),
	mRotationNeededToBonus=new Vector3(0,145,270);
	
	void Start()
	{
		InitElements();
		mytransform=transform;
		if(_eMILLOBJECTS==MILLOBJECTS.FANCENTER)
		{
			EventManager.GameStart+=gameplayevent;
		}
	}
	
	void gameplayevent()
	{
		_objectsState=ObjectsState._scoringState;
	}
	
	void FixedUpdate()
	{
		if(_eMILLOBJECTS==MILLOBJECTS.FANCENTER)
		{
			switch(_objectsState)
			{
			case ObjectsState._initialisedState:
				
				RotateFan(mSpeedMultiplier);
				break;
			case ObjectsState._scoringState:
				// Decays by 2 per second, e.g. 10 to 1 in 4.5 seconds; RotateFan turns
				// multiplier*_fSpeedToRotate degrees per second.
				mSpeedMultiplier=Mathf.MoveTowards(mSpeedMultiplier,1,mSpeedToReduce*Time.deltaTime);
				RotateFan(mSpeedMultiplier);
				break;
			case ObjectsState._destroyingstate:
				// Rises by 50 per second, e.g. 1 to 10 in 0.18 seconds, then decay resumes.
				mSpeedMultiplier=Mathf.MoveTowards(mSpeedMultiplier,mMaxMulValue,mSpeedToInc*Time.deltaTime);
				RotateFan(mSpeedMultiplier);
				if(mSpeedMultiplier==mMaxMulValue)
				{
					_objectsState=ObjectsState._scoringState;
				}
				break;
			}
		}
	}
	
	void OnCollisionEnter(Collision other)
	{
		if(other.collider.name=="BallTest(Clone)")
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
		SoundManager.Instance.PlaySFX("April 1-Cricket sfx- west indies -ball hit wheal of wind mill");
		
		if(_curPowerUp==POWERUPTYPE.NOTHING)
		{
			switch (_eMILLOBJECTS) 
			{
			case MILLOBJECTS.FAN:
				// Must run before addTorqueToFan, which sets the destroying state that
				// checkMillFanCounter reads to skip blades already counted.
				checkMillFanCounter();
				addTorqueToFan(PointCollided);
				sGameManager.WindMillhitStatus=1;
				break;
			case MILLOBJECTS.FANCENTER:
				_objectsState=ObjectsState._destroyingstate;
				checkAllWingsCondition();
				// With no position given, the particle appears at the prefab's stored transform.
				Instantiate(ParticalForDestroying);
				break;
				
			case MILLOBJECTS.TOWER:
				transform.parent.GetComponent<AnimationCheck>().HittedThis();
				break;
			}
		}
		else if(_curPowerUp==POWERUPTYPE.BOMB)
		{
			switch (_eMILLOBJECTS) 
			{
			case MILLOBJECTS.FAN:
				checkMillFanCounter();
				addTorqueToFan(PointCollided);
				sGameManager.WindMillhitStatus=1;
				break;
			case MILLOBJECTS.FANCENTER:
				_objectsState=ObjectsState._destroyingstate;
				break;
			case MILLOBJECTS.TOWER:
				transform.parent.GetComponent<AnimationCheck>().HittedThis();
				break;
			}
		}
		_sBonusObjectCreator.createScoreText(scoreToBeAdded,PointCollided,Color.white);
	}
	
	void RotateFan(float multiplier)
	{
		mytransform.Rotate(mytransform.right,multiplier*_fSpeedToRotate*Time.deltaTime,Space.Self);
	}
	
	void OnDestroy()
	{
		EventManager.GameStart-=gameplayevent;
	}
	
	IEnumerator destorObject()
	{
		yield return new WaitForSeconds(1.5f);
		EventManager.GameStart-=gameplayevent;
		Destroy(gameObject);
	}
	
	void addTorqueToFan(Vector3 hitpoint)
	{
		_objectsState=ObjectsState._destroyingstate;
		mytransform.parent=null;
		rigidbody.isKinematic=false;
		rigidbody.AddTorque(new Vector3(1,0,0)*100,ForceMode.VelocityChange);
		rigidbody.AddForceAtPosition(new Vector3(0,0,1)*30,hitpoint,ForceMode.VelocityChange);
		StartCoroutine(destorObject());
	}
	
	void checkMillFanCounter()
	{
		// A blade already flying off has been counted.
		if(_objectsState==ObjectsState._destroyingstate)
			return;
		_sSAStreetHandler.MillFanCountStatus++;
		if(_sSAStreetHandler.MillFanCountStatus==_sSAStreetHandler.MillFanTotal)
		{
			_sSAStreetHandler.FanChainCompletionBonus();
		}
	}
	
	void checkAllWingsCondition()
	{
		// gBonusObjGenerated blocks a second bonus while the first still exists; once destroyed it
		// compares equal to null and another can be made.
		if(_sSAStreetHandler.MillFanCountStatus==_sSAStreetHandler.MillFanTotal && gBonusObjGenerated==null)
		{
			gBonusObjGenerated=_sBonusObjectCreator.createObject(mytransform.parent.position,mBonusPositionToGenerate,mRotationNeededToBonus,BONUSAMOUNTTYPE._1000score,0);
		}
	}
	
	public enum MILLOBJECTS{FANCENTER,FAN,TOWER}
}
