/*
 * Drives a car forward along its own axis, spins its four wheels and removes it when a lifetime
 * timer set from _CarLifeTimeValue runs out, then asks the bonus creator for a replacement dummy.
 * Game events pause, resume or remove the car. A ball hit scores once per physics step through the
 * mbISHitted flag, which a coroutine clears at the next fixed update.
 */
using UnityEngine;
using System.Collections;

public class CarHandler : WiScoringObjects {

    public float _fSpeed;

    private Transform mytransform;
    private GameObject moFrontLeftWheel;
    private GameObject moFrontRightWheel;
    private GameObject moBackLeftWheel;
    private GameObject moBackRightWheel;

    public int _CarLifeTimeValue = 7;
    private TimerCount _CarLifeTime;

    private bool mbISHitted;

    // Use this for initialization
    void Start () {
        InitElements();
        EventManager.Pause += Pause;
        EventManager.Resume += Resume;
        EventManager.Replay += Replay;
        EventManager.GameOver += Replay;
        EventManager.Quit += Replay;

		mytransform = transform;

        // Tyre 4 is taken as back left and tyre 3 as back right. The child names must match the
        // model, or Find returns null and reading .gameObject throws.
        moFrontLeftWheel = transform.Find("Low_Camaro_tyre1").gameObject;
        moFrontRightWheel = transform.Find("Low_Camaro_tyre2").gameObject;
        moBackLeftWheel = transform.Find("Low_Camaro_tyre4").gameObject;
        moBackRightWheel = transform.Find("Low_Camaro_tyre3").gameObject;

        _CarLifeTime = new TimerCount();
        _CarLifeTime.isTimerRunning = true;
        _CarLifeTime.StartTimerValue = Time.time;
        _CarLifeTime.TimerNeededValue = _CarLifeTimeValue;
        SoundManager.Instance.PlaySFX("April 3- sfx-south africa- car moving through road");
    }
	
    void FixedUpdate () {
		if (mytransform != null) {
			// Each wheel turns _fSpeed degrees per physics step, not scaled by time, while the
			// body moves _fSpeedToMove units per second.
			moFrontLeftWheel.transform.Rotate (Vector3.right, _fSpeed, Space.Self);
			moFrontRightWheel.transform.Rotate (Vector3.right, _fSpeed, Space.Self);
			moBackLeftWheel.transform.Rotate (Vector3.right, _fSpeed, Space.Self);
			moBackRightWheel.transform.Rotate (Vector3.right, _fSpeed, Space.Self);
			mytransform.Translate (Vector3.forward * (_fSpeedToMove * Time.deltaTime), Space.Self);

			if (_CarLifeTime.isTimerRunning)
			{
				if (_CarLifeTime.RunTimer())
				{
		
				}
				else
				{
					destroythis ();
				}
			}
		}
    }

    void destroythis()
    {
        // Replay unsubscribes and requests Destroy, which Unity carries out at frame end, so the
        // dummy is still created; Random.Range(7, 10) gives 7, 8 or 9.
        Replay();
        _sBonusObjectCreator.createCarDummy(Random.Range(7, 10));
    }

    void OnCollisionEnter(Collision other)
    {
		if (other.collider.name == "BallTest(Clone)")
        {			
			other.transform.GetComponent<BallScriptTest> ().destoryBall ();
			// The ball is destroyed on any contact but scores only while no power-up is active.
			if (sPowerUpController.ePowerUpType == POWERUPTYPE.NOTHING)
			{
			    CollidedThis (other.transform, other.contacts[0].point, POWERUPTYPE.NOTHING);
			}
        }
    }

    public override void CollidedThis(Transform other, Vector3 PointCollided, POWERUPTYPE _curPowerUp)
    {
        if (mbISHitted == false)
        {
            mbISHitted = true;
            StartCoroutine(resetCollidedConditions());
			SoundManager.Instance.PlaySFX("April- 2-sound effect-ball hit on car");
            // NOTHING and BOMB score alike; other power-up values only play the sound.
            if (_curPowerUp == POWERUPTYPE.NOTHING)
            {
                sGameManager.CarhitStatus = 1;
                sGameManager._sBonusObjectsCreator.createScoreText(scoreToBeAdded, PointCollided, Color.white);
            }
			else if (_curPowerUp == POWERUPTYPE.BOMB)
			{
				sGameManager.CarhitStatus = 1;
				sGameManager._sBonusObjectsCreator.createScoreText(scoreToBeAdded, PointCollided, Color.white);
			}
        }      
    }

    IEnumerator resetCollidedConditions()
    {
        yield return new WaitForFixedUpdate();
        mbISHitted = false;
    }

    void Pause()
    {
        enabled = false;
    }

    void Resume()
    {
        enabled = true;
    }

    void Replay()
    {
        EventManager.Pause -= Pause;
        EventManager.Resume -= Resume;
        EventManager.Replay -= Replay;
        EventManager.GameOver -= Replay;
        EventManager.Quit -= Replay;

        // Destroy runs only once Start has cached mytransform.
        if (mytransform != null)
        {
            Destroy(gameObject);
        }
    }
}
