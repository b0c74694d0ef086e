/*
 * Drives a coconut tree scoring object whose role is set by _eCOCOTREETYPE: the animated tree, one
 * of two hit colliders under it, or a falling coconut. A ball hit on a collider speeds up the
 * parent tree's animation, raises two game manager flags and spawns a coconut prefab at one of two
 * start points. That coconut falls in y to its reach point, spawns a random bonus there and
 * destroys itself. A coconut hit directly bursts into particles and is destroyed.
 */
using UnityEngine;

public class CocoTreeHandler : SAScoringObjects
{
	public COCOTREETYPE _eCOCOTREETYPE;
	public COCOTARGETS[] _cocoTargets;
	private Vector3 PosRefToReach;
	private Transform mytransform;
	private GameObject CocoObj;
	public System.Collections.Generic.List<BONUSAMOUNTTYPE> _BonusAmouts;
	private Vector3 mvTempPos=new Vector3(0,0,0);
	
	void Start()
	{
		InitElements();
		mytransform=transform;
		if(_eCOCOTREETYPE==COCOTREETYPE.TREE)
		{
			animation["Take 001"].speed=2;
		}
		
	}
	
	void FixedUpdate()
	{
		if(_objectsState==ObjectsState._scoringState)
		{
			if(_eCOCOTREETYPE==COCOTREETYPE.TREE)
			{
				// Eases the speed back toward 2 by _fSpeedToMove per second; e.g. with
				// _fSpeedToMove 4, the 10 set by showCollisionEffect returns to 2 in 2 seconds.
				animation["Take 001"].speed=Mathf.MoveTowards(animation["Take 001"].speed,2,_fSpeedToMove*Time.deltaTime);
			}
			else if(_eCOCOTREETYPE==COCOTREETYPE.COCO)
			{
				moveCocoDown();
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
		SoundManager.Instance.PlaySFX("April 1-Cricket sfx- west indies -ball hit on coconut tree");
		_sBonusObjectCreator.createScoreText(scoreToBeAdded,PointCollided,Color.white);
		// Only NOTHING and BOMB hits trigger a role's reaction; the score text above is shown for
		// any power-up.
		if(_curPowerUp==POWERUPTYPE.NOTHING || _curPowerUp==POWERUPTYPE.BOMB)
		{
			switch (_eCOCOTREETYPE) 
			{
			case COCOTREETYPE.COLLIDEROBJECTS1:
				// Colliders must be direct children of a TREE-role CocoTreeHandler, since the
				// effect runs on the parent's component.
				transform.parent.transform.GetComponent<CocoTreeHandler>().showCollisionEffect();
				madecoconutalling();
				CocoObj=Instantiate(ParticalForDestroying,transform.position,Quaternion.identity) as GameObject;
				CocoObj.transform.eulerAngles=new Vector3(90,0,0);
				CocoObj=Instantiate(_sSAStreetHandler._gCocoPrefab) as GameObject;
				
				// This runs on the new coconut's component, so _cocoTargets comes from the coconut
				// prefab and must hold at least one entry.
				CocoObj.GetComponent<CocoTreeHandler>().setCoco1BonusObject();
				break;
				
			case COCOTREETYPE.COLLIDEROBJECTS2:
				transform.parent.transform.GetComponent<CocoTreeHandler>().showCollisionEffect();
				madecoconutalling();
				CocoObj=Instantiate(ParticalForDestroying,transform.position,Quaternion.identity) as GameObject;
				CocoObj.transform.eulerAngles=new Vector3(90,0,0);
				CocoObj=Instantiate(_sSAStreetHandler._gCocoPrefab) as GameObject;
				
				CocoObj.GetComponent<CocoTreeHandler>().setCoco2BonusObject();
				break;
			case COCOTREETYPE.COCO:
				SoundManager.Instance.PlaySFX("April 1-Cricket sfx- west indies -coconut falling");
				Instantiate(ParticalForDestroying,mytransform.position,Quaternion.identity);
				Destroy(gameObject);
				break;
			}
		}
	}
	
	void madecoconutalling()
	{
		sGameManager.CoconuthitStatus=1;
		sGameManager.scoreStatus=0;
	}
	
	void showCollisionEffect()
	{
		animation["Take 001"].speed=10;
		_objectsState=ObjectsState._scoringState;
	}
	
	
	
	public void setCoco1BonusObject()
	{
		transform.position=_cocoTargets[0].position1ToGenerate;
		postoReachStatus=_cocoTargets[0].position1ToReach;
		_objectsState=ObjectsState._scoringState;
	}
	
	public void setCoco2BonusObject()
	{
		transform.position=_cocoTargets[0].position2ToGenerate;
		postoReachStatus=_cocoTargets[0].position2ToReach;
		_objectsState=ObjectsState._scoringState;
	}
	
	void moveCocoDown()
	{
		// Only y changes, by 50*_fSpeedToMove per second; MoveTowards lands exactly on the target,
		// so the equality test below is met on the final step.
		mvTempPos.Set(mytransform.position.x,Mathf.MoveTowards(mytransform.position.y,postoReachStatus.y,50*_fSpeedToMove*Time.deltaTime),mytransform.position.z);
		mytransform.position=mvTempPos;
		
		if(mytransform.position.y==postoReachStatus.y)
		{
			createBonusForCoco();
		}
	}
	
	void createBonusForCoco()
	{
		Transform target=_sSAStreetHandler.transform.Find("coco_tree_animation").Find("BonusTargetPosition");
		// Random.Range with int bounds excludes the upper bound, so any entry can be picked, but
		// _BonusAmouts must not be empty.
		_sBonusObjectCreator.createObject(mytransform.position,target.position,target.localEulerAngles,_BonusAmouts[Random.Range(0,_BonusAmouts.Count)],1);
		Destroy(gameObject);
	}
	
	public Vector3 postoReachStatus
	{
		get
		{
			return PosRefToReach;
		}
		set
		{
			PosRefToReach=value;
		}
	}
	
	[System.Serializable]
	public class COCOTARGETS
	{
		public Vector3 position1ToGenerate,position1ToReach,position2ToGenerate,position2ToReach;
	}
	
	public enum COCOTREETYPE{TREE,COCO,COLLIDEROBJECTS1,COLLIDEROBJECTS2}

}
