/*
 * One script drives several parts of a boat, and _eBOATOBJECTS picks the role. A ball hit on the
 * BOAT instance puts the look-at object and the gun into scoring, starts the gun's delay timer,
 * spawns the sustaining particle and starts flickering the light ray. FixedUpdate moves each part
 * by its role and state, and two timers end the effect by returning the look object and the gun to
 * the initial state.
 */
using UnityEngine;

public class SmallBoatHandler : SAScoringObjects {

	public enum BOATOBJECTS {
		FRONTLIGHT,
		FRONTLIGHTLOOKOBJECT,
		BOAT,
		GUN,
	}
	private Transform mytransform;
	public BOATOBJECTS _eBOATOBJECTS;

	/// <summary>
	/// Sweep direction: false heads to _vLookObjectBorder2, true heads back to _vLookObjectBorder1.
	/// </summary>
	private bool _idirindexforLookObject;
	private Vector3 _vLookObjectBorder1 = new Vector3(-0.35f, 260.0f, 285.0f);
	private Vector3 _vLookObjectBorder2 = new Vector3(-0.35f, 330.0f, 15.0f);

	private Transform LightRay;
	private Transform LightLookAtObject;
	private Transform gun;

	private TimerCount SwapingLightTimer = new TimerCount();
	private int counterToLight;

	private TimerCount GunDelayTimer = new TimerCount();

	private Vector3 mvTempPos = new Vector3(0.0f, 0.0f, 0.0f);
	
	void Start () {
		InitElements ();
		mytransform = transform;
		if(_eBOATOBJECTS == BOATOBJECTS.BOAT){
			// Only the BOAT instance caches these siblings under its parent, and the light flicker
			// code reads them, so the flicker must run on that instance.
			LightRay = transform.parent.Find ("LightRay").transform.GetChild (0);
			LightLookAtObject = transform.parent.Find ("Group003").transform.GetChild (0);
			gun = transform.parent.Find ("BoatGun").transform;

		}
	}
	
	void FixedUpdate () {
		switch (_objectsState) {
		case ObjectsState._initialisedState:
			if(_eBOATOBJECTS == BOATOBJECTS.FRONTLIGHT){
				mytransform.LookAt (ParticalForDestroying.transform);
			}
			break;
		case ObjectsState._scoringState:
			if(_eBOATOBJECTS == BOATOBJECTS.FRONTLIGHT){
				mytransform.LookAt (ParticalForDestroying.transform);
			}
			else if(_eBOATOBJECTS == BOATOBJECTS.FRONTLIGHTLOOKOBJECT){
				// Each axis steps by the same _fSpeedToMove * Time.deltaTime, but only y is tested
				// for arrival. With border y values of 260 and 330, the direction flips once y has
				// covered its 70 units, wherever x and z have got to.
				if(!_idirindexforLookObject){
					mvTempPos.Set (Mathf.MoveTowards(mytransform.localPosition.x, _vLookObjectBorder2.x, _fSpeedToMove * Time.deltaTime)
					               , Mathf.MoveTowards(mytransform.localPosition.y, _vLookObjectBorder2.y, _fSpeedToMove *  Time.deltaTime)
					               , Mathf.MoveTowards(mytransform.localPosition.z, _vLookObjectBorder2.z, _fSpeedToMove *  Time.deltaTime));
					mytransform.localPosition = mvTempPos;

					if(Mathf.Approximately(mytransform.localPosition.y, _vLookObjectBorder2.y)){
						_idirindexforLookObject = true;
					}
				}
				else{
					mvTempPos.Set (Mathf.MoveTowards(mytransform.localPosition.x, _vLookObjectBorder1.x, _fSpeedToMove * Time.deltaTime)
					               , Mathf.MoveTowards(mytransform.localPosition.y, _vLookObjectBorder1.y, _fSpeedToMove *  Time.deltaTime)
					               , Mathf.MoveTowards(mytransform.localPosition.z, _vLookObjectBorder1.z, _fSpeedToMove *  Time.deltaTime));
					mytransform.localPosition = mvTempPos;

					if(Mathf.Approximately(mytransform.localPosition.y, _vLookObjectBorder1.y)){
						_idirindexforLookObject = false;
					}
				}
			}
			else if(_eBOATOBJECTS == BOATOBJECTS.GUN){
				// Spins about its own forward axis, given in world space, at _fSpeedToRotate
				// degrees per second.
				mytransform.Rotate(mytransform.forward, _fSpeedToRotate * Time.deltaTime, Space.World);
			}
			break;
		case ObjectsState._destroyingstate:
			if(_eBOATOBJECTS == BOATOBJECTS.FRONTLIGHT){
				transform.LookAt (ParticalForDestroying.transform);
			}
			break;
		}

		// RunTimer returning false ends an interval, and each end toggles the light or finishes
		// the flicker.
		if(SwapingLightTimer.isTimerRunning){
			if(!SwapingLightTimer.RunTimer()){
				enabledisableLight();
			}
		}

		// The timer is set on the gun instance by disablegunRotation, and when it ends the gun
		// goes back to the initial state, which stops its spin.
		if(GunDelayTimer.isTimerRunning){
			if(!GunDelayTimer.RunTimer()){
				_objectsState = ObjectsState._initialisedState;
			}
		}
	}

	void OnCollisionEnter(Collision other) {
		if(other.collider.name.Equals("BallTest(Clone)")){
			other.transform.GetComponent<BallScriptTest>().destoryBall();
			// The ball is destroyed on any hit, but scoring happens only while no power-up is
			// active.
			if(sPowerUpController.ePowerUpType == POWERUPTYPE.NOTHING)
				CollidedThis(other.transform, other.contacts[0].point, POWERUPTYPE.NOTHING);
		}
	}

	public override void CollidedThis (Transform other, Vector3 PointCollided, POWERUPTYPE _curPowerUp)
	{
		SoundManager.Instance.PlaySFX("April 1-Cricket sfx- west indies -Ball hit on boat");
		if(_eBOATOBJECTS == BOATOBJECTS.BOAT){
			LightLookAtObject.GetComponent<SmallBoatHandler>()._objectsState = ObjectsState._scoringState;
			gun.GetComponent<SmallBoatHandler>()._objectsState = ObjectsState._scoringState;
			gun.GetComponent<SmallBoatHandler>().disablegunRotation();
			Instantiate( ParticalSustaining);
			StartSwapingLight();

			_sBonusObjectCreator.createScoreText( scoreToBeAdded, PointCollided, Color.white);
		}
		SoundManager.Instance.PlaySFX("April 1-Cricket sfx- west indies -gun fire(from boat)");
	}

	void StartSwapingLight(){
		SwapingLightTimer.isTimerRunning = true;
		SwapingLightTimer.StartTimerValue = Time.time;
		SwapingLightTimer.TimerNeededValue = Random.Range (0.1f, 0.4f);
	}

	void enabledisableLight(){
		// Counts interval ends. Counts 1 to 9 toggle the renderer, which gives nine flickers at
		// random gaps of 0.1 to 0.4 seconds. The tenth end calls setLightValues, which hides the
		// ray, stops the look object's sweep and resets the count for the next hit.
		counterToLight++;
		if(counterToLight < 10){
			if(LightRay.GetComponent<MeshRenderer>().enabled){
				LightRay.GetComponent<MeshRenderer>().enabled = false;
			}
			else{
				LightRay.GetComponent<MeshRenderer>().enabled = true;
			}

			StartSwapingLight();
		}
		else{
			setLightValues();
		}
	}

	void setLightValues(){
		LightRay.GetComponent<MeshRenderer>().enabled = false;
		LightLookAtObject.GetComponent<SmallBoatHandler>()._objectsState = ObjectsState._initialisedState;
		counterToLight = 0;
	}

	public void disablegunRotation(){
		GunDelayTimer.isTimerRunning = true;
		GunDelayTimer.StartTimerValue = Time.time;
		GunDelayTimer.TimerNeededValue = 0.5f;
	}
}
