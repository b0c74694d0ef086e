/*
 * Walks a figure through four hotel wavepoints in order, then moves it a short way off and removes
 * it. While scoring, FixedUpdate steps one axis toward the current wavepoint and derives the other
 * axis from the line between the segment start and that point. On arrival, changeState waits 0.5
 * seconds, moves the segment start to the reached point and selects the next wavepoint. A ball hit
 * stops the walk, shows the score and destroys the figure 0.3 seconds later.
 */
using UnityEngine;
using System.Collections;

public class TargetManSAHandler : SAScoringObjects {

	public enum TARTGETSTATUS {WAVEPOINT1, WAVEPOINT2, WAVEPOINT3, WAVEPOINT4}
	public TARTGETSTATUS _eTARTGETSTATUS;

	private Transform myTransform;

	private Transform _HotelRef;
	private Transform[] wavepoints;
	/// <summary>
	/// Start of the current segment: the spawn position first, then each wavepoint as it is
	/// reached.
	/// </summary>
	private Vector3 _vInitilaPos;

	private Vector3 mvTempPos = new Vector3(0.0f, 0.0f, 0.0f);
	
	void Start () {
		InitElements ();
		EventManager.Replay += new EventManager.GameEvent(Replay);
		EventManager.GameOver += new EventManager.GameEvent(Replay);
		EventManager.Quit += new EventManager.GameEvent(Replay);
		// Replay removes each of these subscriptions before destroying the object.
		EventManager.GameNextLevel += new EventManager.GameEvent(Replay);
		myTransform = transform;
		wavepoints = new Transform[4];
		_HotelRef = _sSAStreetHandler.transform.Find ("HotelAnimator").Find ("hotel");
		wavepoints [0] = _HotelRef.Find ("HotelWavePoint1").transform;
		wavepoints [1] = _HotelRef.Find ("HotelWavePoint2").transform;
		wavepoints [2] = _HotelRef.Find ("HotelWavePoint3").transform;
		wavepoints [3] = _HotelRef.Find ("HotelWavePoint4").transform;
		_vInitilaPos = myTransform.position;
	}

	void FixedUpdate () {
		// Skips physics steps until Start has cached the transform.
		if (myTransform != null) {
			switch (_objectsState) {
			case ObjectsState._scoringState:
				switch (_eTARTGETSTATUS) {
				case TARTGETSTATUS.WAVEPOINT1:
					// Segments 1 and 3 drive z and compute x from the line, while segments 2 and 4
					// drive x and compute z.
					mvTempPos.Set (LinearRelationValue (_vInitilaPos.z, _vInitilaPos.x, wavepoints [0].position.z, wavepoints [0].position.x, myTransform.position.z)
						, myTransform.position.y,
						Mathf.MoveTowards (myTransform.position.z, wavepoints [0].position.z, _fSpeedToMove * Time.deltaTime));
					myTransform.position = mvTempPos;
					// The driven axis lands exactly on its target, so it is compared with ==. The
					// derived axis comes from float arithmetic, so it is compared approximately.
					if (Mathf.Approximately (myTransform.position.x, wavepoints [0].position.x)) {
						if (myTransform.position.z == wavepoints [0].position.z) {
							// The arrival test runs every physics step, so several changeState
							// calls can start during the wait. Each later call either repeats the
							// same assignments or stops at the state check.
							StartCoroutine(changeState(0.5f,1));
						}
					}
					break;
				case TARTGETSTATUS.WAVEPOINT2:
					mvTempPos.Set (Mathf.MoveTowards (myTransform.position.x, wavepoints [1].position.x, _fSpeedToMove * Time.deltaTime), myTransform.position.y,
					               LinearRelationValue (_vInitilaPos.x, _vInitilaPos.z, wavepoints [1].position.x, wavepoints [1].position.z, myTransform.position.x));
					myTransform.position = mvTempPos;
					if (myTransform.position.x == wavepoints [1].position.x) {
						if (Mathf.Approximately (myTransform.position.z, wavepoints [1].position.z)) {
							StartCoroutine(changeState(0.5f,2));
						}
					}
					break;
				case TARTGETSTATUS.WAVEPOINT3:
					mvTempPos.Set (LinearRelationValue (_vInitilaPos.z, _vInitilaPos.x, wavepoints [2].position.z, wavepoints [2].position.x, myTransform.position.z)
						, myTransform.position.y,
						Mathf.MoveTowards (myTransform.position.z, wavepoints [2].position.z, _fSpeedToMove * Time.deltaTime));
					myTransform.position = mvTempPos;
					if (Mathf.Approximately (myTransform.position.x, wavepoints [2].position.x)) {
						if (myTransform.position.z == wavepoints [2].position.z) {
							StartCoroutine(changeState(0.5f,3));
						}
					}

					break;
				case TARTGETSTATUS.WAVEPOINT4:
					mvTempPos.Set (Mathf.MoveTowards (myTransform.position.x, wavepoints [3].position.x, _fSpeedToMove * Time.deltaTime), myTransform.position.y,
					               LinearRelationValue (_vInitilaPos.x, _vInitilaPos.z, wavepoints [3].position.x, wavepoints [3].position.z, myTransform.position.x));
					myTransform.position = mvTempPos;
					if (myTransform.position.x == wavepoints [3].position.x) {
						if (Mathf.Approximately (myTransform.position.z, wavepoints [3].position.z)) {
							StartCoroutine(changeState(0.5f, 4));
						}
					}
	
					break;
				}
	
				break;
			case ObjectsState._destroyingstate:
				// Heads toward 2 units less x and 2 units more z than the last wavepoint, which
				// changeState stored in _vInitilaPos.
				mvTempPos.Set (Mathf.MoveTowards (myTransform.position.x, _vInitilaPos.x - 2.0f, _fSpeedToMove * Time.deltaTime), myTransform.position.y,
				               Mathf.MoveTowards (myTransform.position.z, _vInitilaPos.z + 2.0f, _fSpeedToMove * Time.deltaTime));
				myTransform.position = mvTempPos;
				break;
			}
		}
	}

	/// <summary>
	/// Returns y on the line through (initX, initY) and (finalX, finalY) at CurrentXValue. For
	/// (0,0) and (10,5) at x = 4, the slope is 0.5 and the result is 2. Equal x values make the
	/// slope a float division by zero.
	/// </summary>
	float LinearRelationValue(float initXValue, float initYValue, float finalXValue, float finalYValue, float CurrentXValue){
		float slope;
		slope = (finalYValue - initYValue) / (finalXValue - initXValue);
		float ValuetoCheck;
		ValuetoCheck = ((slope * (CurrentXValue - initXValue)) + initYValue);

		return ValuetoCheck;
	}

	void StartDealyToChangeState(float delayTime, int index){
	
	}

	IEnumerator changeState(float delayTime, int index){
		yield return new WaitForSeconds(delayTime);
		// A hit, or an earlier call, has already taken the figure out of the walk.
		if (_objectsState != ObjectsState._scoringState)
			yield break;
		// Index n means wavepoint n was reached. Indices 1 to 3 start the next segment from it,
		// and index 4 ends the walk.
		switch(index){
		case 1:
			_eTARTGETSTATUS = TARTGETSTATUS.WAVEPOINT2;
			_vInitilaPos = wavepoints [0].position;
			break;
		case 2:
			_eTARTGETSTATUS = TARTGETSTATUS.WAVEPOINT3;
			_vInitilaPos = wavepoints [1].position;
			break;
		case 3:
			_eTARTGETSTATUS = TARTGETSTATUS.WAVEPOINT4;
			_vInitilaPos = wavepoints [2].position;
			break;
		case 4:
			// Starts the 3-second removal and switches to destroying, the state FixedUpdate uses
			// for the final drift.
			StartCoroutine(destroyThis(3.0f));
			_vInitilaPos = wavepoints [3].position;
			_objectsState = ObjectsState._destroyingstate;
			break;

		}
	}

	IEnumerator destroyThis(float delayTime){
		yield return new WaitForSeconds(delayTime);
		Replay();
	}

	void OnCollisionEnter(Collision other) {
		if(other.transform.name.Equals("BallTest(Clone)")){
			other.transform.GetComponent<BallScriptTest>().destoryBall();
			if(sPowerUpController.ePowerUpType == POWERUPTYPE.NOTHING)
				CollidedThis(other.transform, other.contacts[0].point, POWERUPTYPE.NOTHING);
		}
	}


	public override void CollidedThis (Transform other, Vector3 PointCollided, POWERUPTYPE _curPowerUp)
	{
		// Hits count while walking or drifting. Setting the initial state halts movement, because
		// FixedUpdate handles neither case for it, and it makes pending changeState calls stop.
		if (_objectsState == ObjectsState._scoringState || _objectsState == ObjectsState._destroyingstate) {
			_objectsState = ObjectsState._initialisedState;
			sGameManager.BillhitStatus = 1;
			_sBonusObjectCreator.createScoreText( scoreToBeAdded, PointCollided, Color.white);
			StartCoroutine(destroyThis(0.3f));
			myTransform.GetChild(0).transform.GetComponent<Animation>().Play();
		}
	}
	
	void Replay(){
		EventManager.Replay -= new EventManager.GameEvent(Replay);
		EventManager.GameOver -= new EventManager.GameEvent(Replay);
		EventManager.Quit -= new EventManager.GameEvent(Replay);
		EventManager.GameNextLevel -= new EventManager.GameEvent(Replay);
		Destroy(gameObject);
		
	}
}
