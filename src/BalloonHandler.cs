/*
 * Drives a scoring balloon in one of two roles set by _BalloonType. The parent spins about the
 * vertical axis, listens to game events and removes itself when its lifetime timer runs out. The
 * object role only reacts to ball hits. A hit goes from OnCollisionEnter into CollidedThis, which
 * raises a per-balloon multiplier, shows it on two text meshes and posts a score text. The
 * mbISHitted flag, cleared by a coroutine one physics step later, stops several contacts in one
 * step from scoring more than once.
 */
using UnityEngine;
using System.Collections;

public class BalloonHandler : WiScoringObjects {

    public enum BALLOONTYPE { BALLOONPARENT, BALLOONOBJECT };
    public BALLOONTYPE _BalloonType;

    private Transform mytransform;
    public int _iDestroyingTime;
    private bool mbISHitted;

	/// <summary>
	/// Starts at 1 and is raised before each score, so the first accepted hit already pays double:
	/// with scoreToBeAdded at 50, hits show 100, then 150, then 200.
	/// </summary>
	private int _scoreMulTiplier = 1;

	//these are for timers
    private TimerCount DestroyingTimer = new TimerCount();

    //Runs at the Start
    void Start() {
        InitElements();
        mytransform = transform;

        // Only the parent subscribes and runs the lifetime timer, and Replay unsubscribes only for
        // the parent, so these two checks must stay in step.
        if (_BalloonType == BALLOONTYPE.BALLOONPARENT)
        {
            EventManager.Pause += Pause;
            EventManager.Resume += Resume;
            EventManager.Replay += Replay;
            EventManager.GameOver += Replay;
            EventManager.Quit += Replay;

            DestroyingTimer.isTimerRunning = true;
            DestroyingTimer.StartTimerValue = Time.time;
            DestroyingTimer.TimerNeededValue = _iDestroyingTime;
        }
    }


    //Runs at the physics update
    void FixedUpdate() {
        if (_BalloonType == BALLOONTYPE.BALLOONPARENT) {
            mytransform.Rotate(-Vector3.up, _fSpeedToRotate * Time.deltaTime);
        }

        
        // Ballon destryed timer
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
        // Only the object role reacts to the ball and destroys it, and it scores only while no
        // power-up is active.
        if (_BalloonType == BALLOONTYPE.BALLOONOBJECT && other.collider.name == "BallTest(Clone)")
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
        mbISHitted = false;
    }

    public override void CollidedThis(Transform other, Vector3 PointCollided, POWERUPTYPE _curPowerUp)
    {
        if (mbISHitted == false)
        {
            mbISHitted = true;
            StartCoroutine(resetCollidedConditions());
            mytransform.GetComponent<AnimationCheck>().HittedThis();
            SoundManager.Instance.PlaySFX("April 1-Cricket sfx- south africa- melvinor ballon hit");

            // NOTHING and BOMB take identical paths; any other power-up value still plays the
            // animation and sound but adds no score.
            if (_curPowerUp == POWERUPTYPE.NOTHING)
            {
                sGameManager.BlimphitStatus = 1;
				_scoreMulTiplier ++;
				UpdateMultiplierText();
				sGameManager._sBonusObjectsCreator.createScoreText(_scoreMulTiplier * scoreToBeAdded, PointCollided, Color.white);
            }
			else if (_curPowerUp == POWERUPTYPE.BOMB) {
				sGameManager.BlimphitStatus = 1;
				_scoreMulTiplier ++;
				UpdateMultiplierText();
				sGameManager._sBonusObjectsCreator.createScoreText(_scoreMulTiplier * scoreToBeAdded, PointCollided, Color.white);
			}
        }      
    }

    void destroythis()
    {
		if (gameObject != null) {
			Replay ();		
		}
        // Unity defers Destroy to the end of the frame, so this dummy is still created;
        // Random.Range with ints excludes the upper bound, giving 7, 8 or 9.
        _sBonusObjectCreator.createBallonDummy(Random.Range(7, 10));
    }

	private void UpdateMultiplierText()
	{
		// Shows the hits taken so far, because the multiplier started at 1.
		mytransform.Find("MultiplierCounter").GetComponent<TextMesh>().text = string.Empty + (_scoreMulTiplier - 1);
		mytransform.Find("MultiplierCounter1").GetComponent<TextMesh>().text = string.Empty + (_scoreMulTiplier - 1);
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
        if (_BalloonType == BALLOONTYPE.BALLOONPARENT)
        {
            EventManager.Pause -= Pause;
            EventManager.Resume -= Resume;
            EventManager.Replay -= Replay;
            EventManager.GameOver -= Replay;
            EventManager.Quit -= Replay;
        }

		if(this != null)
			Destroy(gameObject);
    }
}
