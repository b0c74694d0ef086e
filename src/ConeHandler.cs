/*
 * Runs three kinds of street props chosen by _VanType. A LIGHT blinks between two materials on a
 * repeating delay, flies along a thrown-object arc when hit, hides itself two seconds later and
 * comes back when the street handler raises vanResetEvent. A CONE turns toward one yaw while idle
 * and toward another once hit. It then destroys itself after half a second, asks the street
 * handler to reset the vans, spawns two bonus objects and shows a 200 score. A VAN only spawns
 * particles and plays its parent's hit animation. Three TimerCount fields, polled each physics
 * step, drive the blink, the hide and the destroy.
 */
using UnityEngine;
using System.Collections;

public class ConeHandler : WiScoringObjects {

    public enum VANTYPE { LIGHT, VAN, CONE };

    public float _fdelayTime;
    public float _fVelocity;
    public float _fRange;
    public float _fAngle;

    private Transform mytransform;
    public Material _GlowMaterial;
    public Material _NormalMaterial;
    /// <summary>
    /// Counts blink steps; even values pick _NormalMaterial and odd ones _GlowMaterial.
    /// </summary>
    private int _ncountIndex;

    /// <summary>
    /// Horizontal distance travelled along the flight arc, growing from 0 up to _fRange.
    /// </summary>
    private float mfX;
    private Vector3 _InitialPos;
    
    public VANTYPE _VanType;
    private bool mbIsHitted;

    //these are for timers
    private TimerCount DelayTimer = new TimerCount();
    private TimerCount DisablingTimer = new TimerCount();
    private TimerCount DestroyingTimer = new TimerCount();
    private Vector3 mvTempAngles = new Vector3(0.0f, 0.0f, 0.0f);
    private Vector3 mvTempPos = new Vector3(0.0f, 0.0f, 0.0f);

    // Use this for initialization
    void Start () {
        InitElements();
        EventManager.Replay += Replay;
        EventManager.Quit += Replay;

        EventManager.GameNextLevel += Replay;

        mytransform = transform;

		// Home position for the LIGHT: the flight arc is measured from it, disableThis returns
		// here, and the idle state climbs back to its height.
		_InitialPos = mytransform.position;

        if (_VanType == VANTYPE.LIGHT)
        {
            DelayTimer.isTimerRunning = true;
            DelayTimer.StartTimerValue = Time.time;
            DelayTimer.TimerNeededValue = _fdelayTime;

            // Only lights listen for the van reset, and only lights start blinking here.
            _sWiStreetHandler.vanResetEvent += vanResetEvent;
        }
    }
	
    void FixedUpdate()
    {
        switch (_objectsState)
        {
            case ScoringObjectsUtiliser.ObjectsState._initialisedState:
                // Idle cones ease their yaw toward 250 degrees at _fSpeedToRotate degrees per
                // second.
                if (_VanType == VANTYPE.CONE)
                {
                    mvTempAngles.Set(mytransform.eulerAngles.x,
                        Mathf.MoveTowards(mytransform.eulerAngles.y, 250.0f, _fSpeedToRotate * Time.deltaTime),
                        mytransform.eulerAngles.z);
                    mytransform.eulerAngles = mvTempAngles;
                }else if (_VanType == VANTYPE.LIGHT)
                {
                    // An idle light climbs back to its home height, so after vanResetEvent lowers
                    // it by its scale it rises into place.
                    mvTempPos.Set(mytransform.position.x,
                        Mathf.MoveTowards(mytransform.position.y, _InitialPos.y, _fSpeedToMove * Time.deltaTime),
                        mytransform.position.z);
                    mytransform.position = mvTempPos;
                }
                break;
            case ScoringObjectsUtiliser.ObjectsState._destroyingstate:
                if (_VanType == VANTYPE.LIGHT)
                {
                    // mfX grows at _fVelocity per second and sets height by the projectile path
                    // with g = 9.8: y = x tan θ − g x² / (2 v² cos² θ). Example: angle 45,
                    // velocity 10 and mfX 5 give 5 − 245 / 100 = 2.55 units above home, while x
                    // moves 5 back and z moves 1 forward.
                    mfX = Mathf.MoveTowards(mfX, _fRange, Time.deltaTime * _fVelocity);
                    mvTempPos.Set(_InitialPos.x - mfX,
                        _InitialPos.y + (mfX * Mathf.Tan(_fAngle * Mathf.PI / 180) -
                        9.8f * mfX * mfX / (2 * _fVelocity * _fVelocity * Mathf.Cos(_fAngle * Mathf.PI / 180) * Mathf.Cos(_fAngle * Mathf.PI / 180))),
                        _InitialPos.z + mfX / 5);
                    mytransform.position = mvTempPos;

                    // Spins about world up only while the light is still in flight.
                    if (mfX < _fRange)
                    {
                        transform.Rotate(-Vector3.up * Time.deltaTime * _fSpeedToRotate, Space.World);
                    }
                }
                else if (_VanType == VANTYPE.CONE)
                {
                    mvTempAngles.Set(mytransform.eulerAngles.x,
                    Mathf.MoveTowards(mytransform.eulerAngles.y, 150.0f , _fSpeedToRotate * Time.deltaTime),
                    mytransform.eulerAngles.z);
                    mytransform.eulerAngles = mvTempAngles;
                }
                break;
        }

        //these are to run timers
        if (DelayTimer.isTimerRunning)
        {
            // Each time the delay elapses, changematerial swaps the material and restarts this
            // timer, so the light keeps blinking while it is active.
            if (DelayTimer.RunTimer())
            {

            }
            else
            {
                changematerial(0);
            }
        }

        if (DisablingTimer.isTimerRunning)
        {
            if (DisablingTimer.RunTimer())
            {

            }
            else
            {
                disableThis();
            }
        }
        if (DestroyingTimer.isTimerRunning)
        {
            if (DestroyingTimer.RunTimer())
            {

            }
            else
            {
                destroythis();
            }
        }
    }

    void OnCollisionEnter(Collision other)
    {
        if(other.collider.name == "BallTest(Clone)")
        {
            other.transform.GetComponent<BallScriptTest>().destoryBall();
            if (sPowerUpController.ePowerUpType == POWERUPTYPE.NOTHING)
            {
		        CollidedThis (other.transform, other.contacts[0].point, POWERUPTYPE.NOTHING);
	        }
        }
    }

    IEnumerator resetCollidedConditions()
    {
        yield return new WaitForFixedUpdate();
        mbIsHitted = false;
    }

    public override void CollidedThis(Transform other, Vector3 PointCollided, POWERUPTYPE _curPowerUp)
    {
        if (mbIsHitted == false)
        {
            mbIsHitted = true;
            StartCoroutine(resetCollidedConditions());

            // The BOMB branch repeats this one, except that lights and cones spawn no particles.
            if (_curPowerUp == POWERUPTYPE.NOTHING)
            {
                if (_VanType == VANTYPE.LIGHT)
                {
                    _objectsState = ScoringObjectsUtiliser.ObjectsState._destroyingstate;
                    Instantiate(ParticalForDestroying, PointCollided, Quaternion.identity);
                    Instantiate(ParticalSustaining, PointCollided, Quaternion.identity);
                    startDisabling();
                    // Each hit light raises the street handler's van count before it hides.
                    _sWiStreetHandler.increaseVanCount();
                }
                else if (_VanType == VANTYPE.CONE )
                {
                    _objectsState = ScoringObjectsUtiliser.ObjectsState._destroyingstate;
                    Instantiate(ParticalForDestroying, PointCollided, Quaternion.identity);
                    StartDestroying();

                    // A cone hit resets the vans through the same handler whose vanResetEvent the
                    // lights listen to.
                    _sWiStreetHandler.ResetVanObjects();
                    // Both 1000-score bonus objects start at the same point and move to heights 4
                    // and 0.5, one above it and one below.
                    _sBonusObjectCreator.createObject(new Vector3(-5.0f, 2.0f, 26.0f), new Vector3(-5.0f, 4.0f, 26.0f), new Vector3(0.0f, -15.0f, 270.0f), BONUSAMOUNTTYPE._1000score, 0.0f);
                    _sBonusObjectCreator.createObject(new Vector3(-5.0f, 2.0f, 26.0f), new Vector3(-5.0f, 0.5f, 26.0f), new Vector3(0.0f, -15.0f, 270.0f), BONUSAMOUNTTYPE._1000score, 0.0f);

                    sGameManager.GellatoChainhitStatus = 1;
					// The chain status was just set to 1, so this always shows 200.
					_sBonusObjectCreator.createScoreText(200 * sGameManager.GellatoChainhitStatus, PointCollided, Color.white);
                }
                else if (_VanType == VANTYPE.VAN)
                {
                    Instantiate(ParticalForDestroying, PointCollided, Quaternion.identity);
                    // A VAN plays its hit animation through its parent, so it must sit under an
                    // object that has AnimationCheck.
                    mytransform.parent.GetComponent<AnimationCheck>().HittedThis();
                }
            }
			else if (_curPowerUp == POWERUPTYPE.BOMB)
			{
				if (_VanType == VANTYPE.LIGHT)
				{
					_objectsState = ScoringObjectsUtiliser.ObjectsState._destroyingstate;
					startDisabling();
					_sWiStreetHandler.increaseVanCount();
				}
				else if (_VanType == VANTYPE.CONE )
				{
					_objectsState = ScoringObjectsUtiliser.ObjectsState._destroyingstate;
					StartDestroying();

					_sWiStreetHandler.ResetVanObjects();
					_sBonusObjectCreator.createObject(new Vector3(-5.0f, 2.0f, 26.0f), new Vector3(-5.0f, 4.0f, 26.0f), new Vector3(0.0f, -15.0f, 270.0f), BONUSAMOUNTTYPE._1000score, 0.0f);
					_sBonusObjectCreator.createObject(new Vector3(-5.0f, 2.0f, 26.0f), new Vector3(-5.0f, 0.5f, 26.0f), new Vector3(0.0f, -15.0f, 270.0f), BONUSAMOUNTTYPE._1000score, 0.0f);

					sGameManager.GellatoChainhitStatus = 1;
					_sBonusObjectCreator.createScoreText(200 * sGameManager.GellatoChainhitStatus, PointCollided, Color.white);
				}
				else if (_VanType == VANTYPE.VAN)
				{
					Instantiate(ParticalForDestroying, PointCollided, Quaternion.identity);
					mytransform.parent.GetComponent<AnimationCheck>().HittedThis();
				}
			}
        }
    }

    void changematerial(float _time)
    {
        // Example: starting from 0, the ticks set normal, glow, normal, glow, each _fdelayTime
        // apart.
        if (_ncountIndex % 2 == 0)
        {
            mytransform.GetComponent<MeshRenderer>().material = _NormalMaterial;
        }
        else
        {
            mytransform.GetComponent<MeshRenderer>().material = _GlowMaterial;
        }
        _ncountIndex ++;

        DelayTimer.isTimerRunning = true;
        DelayTimer.StartTimerValue = Time.time;
        DelayTimer.TimerNeededValue = _fdelayTime;
    }

    void startDisabling()
    {
        DisablingTimer.isTimerRunning = true;
        DisablingTimer.StartTimerValue = Time.time;
        DisablingTimer.TimerNeededValue = 2.0f;
    }

    void disableThis()
    {
        // Resets the state and the flight distance so the next hit starts a fresh arc from home.
        _objectsState = ScoringObjectsUtiliser.ObjectsState._initialisedState;

		mfX = 0;
		gameObject.SetActive (false);
		mytransform.position = _InitialPos;
    }

    void StartDestroying()
    {
        DestroyingTimer.isTimerRunning = true;
        DestroyingTimer.StartTimerValue = Time.time;
        DestroyingTimer.TimerNeededValue = 0.5f;
    }

    void destroythis()
    {
        Replay();
    }

    void vanResetEvent()
    {
		if (mytransform != null) {
			// Drops the light by one local-scale height so the idle state can raise it back to
			// _InitialPos.y.
			mytransform.position = new Vector3(mytransform.position.x, mytransform.position.y - mytransform.localScale.y, mytransform.position.z);
		}
        mytransform.localEulerAngles = new Vector3(0, 0, 0);
        _objectsState = ScoringObjectsUtiliser.ObjectsState._initialisedState;
		if (mytransform != null) {
			mytransform.GetComponent<MeshRenderer> ().material = _NormalMaterial;
		}

        gameObject.SetActive(true);

        // Restarting the count makes the first blink tick set the normal material.
        _ncountIndex = 0;

        DelayTimer.isTimerRunning = true;
        DelayTimer.StartTimerValue = Time.time;
        DelayTimer.TimerNeededValue = _fdelayTime;
    }

    void Replay()
    {

        EventManager.Replay -= Replay;
        EventManager.Quit -= Replay;

        EventManager.GameNextLevel -= Replay;

        Destroy(gameObject);
    }
}
