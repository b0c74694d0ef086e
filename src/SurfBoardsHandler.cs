/*
 * Spawns and scores rows of surfboards, and _eSURFBOARDTYPE picks the role. The PARENTOBJ instance
 * handles the street handler's _createBoards event by instantiating three boards at its children,
 * and it alternates between two child groups. Each BOARD rises into place before it can be hit. A
 * hit plays the parent's animation, adds to the shared SurfCountStatus and destroys the board 0.3
 * seconds later, and the third counted hit requests a new row.
 */
using UnityEngine;
using System.Collections;

public class SurfBoardsHandler : SAScoringObjects {
	private Transform mytransform;
	public enum SURFBOARDTYPE {PARENTOBJ, BOARD}
	public SURFBOARDTYPE _eSURFBOARDTYPE;
	public GameObject[] SurfBoard;
	
	private Transform parentTransform;
	private int CountIndex;
	private Transform[] PosToGenerate;

	private float yPos;
	private Vector3 mvTempPos = new Vector3(0.0f, 0.0f, 0.0f);
	
	void Start () {
		InitElements ();
		EventManager.Replay += new EventManager.GameEvent(Replay);
		EventManager.GameOver += new EventManager.GameEvent(Replay);
		EventManager.Quit += new EventManager.GameEvent(Replay);
		mytransform = transform;
		if (_eSURFBOARDTYPE == SURFBOARDTYPE.PARENTOBJ) {
			PosToGenerate = new Transform[3];
			_sSAStreetHandler._createBoards += new SAStreetHandler.ResetEvents(createBoardObjectsevent);
		} 
		else if(_eSURFBOARDTYPE == SURFBOARDTYPE.BOARD){
			parentTransform = mytransform.parent;
			yPos = parentTransform.position.y;
			// Saves the resting height, then drops the parent 1.5 units so that FixedUpdate can
			// raise it back.
			parentTransform.position = new Vector3(parentTransform.position.x,parentTransform.position.y - 1.5f, parentTransform.position.z);
		}
	}
	
	void FixedUpdate () {
		if (_eSURFBOARDTYPE == SURFBOARDTYPE.BOARD && _objectsState == ObjectsState._initialisedState) {
			mvTempPos.Set (parentTransform.position.x , Mathf.MoveTowards(parentTransform.position.y, yPos, _fSpeedToMove * Time.deltaTime),
			               parentTransform.position.z);
			parentTransform.position = mvTempPos;
			
			// MoveTowards returns the target exactly once it is within one step, so the exact
			// comparison holds. At speed 3, the 1.5-unit rise takes 0.5 seconds.
			if(parentTransform.position.y == yPos){
				_objectsState = ObjectsState._scoringState;
			}
		}
	}

	void OnCollisionEnter(Collision other) {
		if(other.collider.name.Equals("BallTest(Clone)")){
			other.transform.GetComponent<BallScriptTest>().destoryBall();
			if(sPowerUpController.ePowerUpType == POWERUPTYPE.NOTHING)
				CollidedThis(other.transform, other.contacts[0].point, POWERUPTYPE.NOTHING);
		}
	}

	public override void CollidedThis (Transform other, Vector3 PointCollided, POWERUPTYPE _curPowerUp)
	{
		if (_objectsState == ObjectsState._scoringState) {
			// Switching to destroying first makes any later hit on this board skip scoring.
			_objectsState = ObjectsState._destroyingstate;
			if(other.collider.name.Equals("BallTest(Clone)") && _eSURFBOARDTYPE == SURFBOARDTYPE.BOARD){
				mytransform.parent.transform.animation.Play();
				checkCountValue();
				StartCoroutine(destroyBoard());
			}

			sGameManager.AquaPlanehitStatus = 1;
			_sBonusObjectCreator.createScoreText( scoreToBeAdded, PointCollided, Color.white);
		}
	}

	IEnumerator destroyBoard(){
		yield return new WaitForSeconds(0.3f);
		Replay();
	}

	void checkCountValue(){
		_sSAStreetHandler.SurfCountStatus++;
		// The count lives on the street handler, so all boards share it, and
		// createBoardObjectsevent resets it to 0.
		if (_sSAStreetHandler.SurfCountStatus == 3) {
			_sSAStreetHandler.CreateSurfBoards();
		}
	}


	void createBoardObjectsevent(){
		_sSAStreetHandler.SurfCountStatus = 0;
		CountIndex++;
		// Random.Range with ints excludes the maximum, so ranNum is 0 or 1 and slot 2 never gets
		// the other prefab.
		int ranNum = Random.Range (0, 2);
		// Odd calls use children 0 to 2 and give SurfBoard[1], turned 85 degrees in y, to every
		// slot except ranNum. Even calls use children 3 to 5 with the prefabs swapped. With
		// CountIndex 1 and ranNum 1, children 0 and 2 get SurfBoard[1] and child 1 gets
		// SurfBoard[0].
		if (CountIndex % 2 != 0) {
			for (int i=0; i<3; i++) {
				PosToGenerate [i] = mytransform.GetChild (i);
				GameObject SurfScoreObj;
				if (i != ranNum) {
					SurfScoreObj = Instantiate (SurfBoard [1], PosToGenerate [i].position, Quaternion.identity) as GameObject;
					SurfScoreObj.transform.eulerAngles = new Vector3 (PosToGenerate [i].eulerAngles.x, PosToGenerate [i].eulerAngles.y + 85, PosToGenerate [i].eulerAngles.z);
				} else {
					SurfScoreObj = Instantiate (SurfBoard [0], PosToGenerate [i].position, Quaternion.identity) as GameObject;
					SurfScoreObj.transform.eulerAngles = new Vector3 (PosToGenerate [i].eulerAngles.x, PosToGenerate [i].eulerAngles.y, PosToGenerate [i].eulerAngles.z);
				}
			}
		} else {
			for (int i=3; i<6; i++) {
				PosToGenerate [i - 3] = mytransform.GetChild (i);
				GameObject SurfScoreObj;
				if (i - 3 != ranNum) {
					SurfScoreObj = Instantiate (SurfBoard [0], PosToGenerate [i - 3].position, Quaternion.identity) as GameObject;
					SurfScoreObj.transform.eulerAngles = new Vector3 (PosToGenerate [i - 3].eulerAngles.x, PosToGenerate [i - 3].eulerAngles.y, PosToGenerate [i - 3].eulerAngles.z);
				} else {
					SurfScoreObj = Instantiate (SurfBoard [1], PosToGenerate [i - 3].position, Quaternion.identity) as GameObject;
					SurfScoreObj.transform.eulerAngles = new Vector3 (PosToGenerate [i - 3].eulerAngles.x, PosToGenerate [i - 3].eulerAngles.y + 85, PosToGenerate [i - 3].eulerAngles.z);
				}
			}
		}
	}

	void Replay(){
		// Reached from game events or after a hit. Every instance unsubscribes, and only a BOARD
		// removes its parent object.
		EventManager.Replay -= new EventManager.GameEvent(Replay);
		EventManager.GameOver -= new EventManager.GameEvent(Replay);
		EventManager.Quit -= new EventManager.GameEvent(Replay);
		if(_eSURFBOARDTYPE == SURFBOARDTYPE.BOARD){
			Destroy(mytransform.parent.gameObject);
		}
	}
}
