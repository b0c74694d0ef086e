/*
 * Turns a rotating scoring part toward yaw 180 in the scoring state and toward yaw 0 in the
 * destroying state, and scores ball hits on it. changeStateToNormal starts a fast spin and a
 * half-second timer. When the timer ends, changeToScoring stops the spin and enters the scoring
 * state. Hits go through the mbIsHitted guard, which a coroutine clears at the next fixed update,
 * and raise one of two street-handler counters picked by _idoomindex.
 */
using UnityEngine;
using System.Collections;

public class OrlandoHandler : WiScoringObjects {

	/// <summary>
	/// Picks which street-handler counter a hit raises; see CollidedThis.
	/// </summary>
	public int	_idoomindex = 1;

    private Transform mytransform;
	private bool _bRotateTowerPart;
	private bool mbIsHitted;

	private TimerCount DelayTimer = new TimerCount();

    private Vector3 mvTempAngles = new Vector3(0.0f, 0.0f, 0.0f);

    // Use this for initialization
    void Start () {
        InitElements();
        mytransform = transform;
    }
	
    void FixedUpdate () {
		switch (_objectsState)
		{
		    case ScoringObjectsUtiliser.ObjectsState._scoringState:
                mvTempAngles.Set(mytransform.localEulerAngles.x,
                    Mathf.MoveTowards(mytransform.localEulerAngles.y, 180.0f , _fSpeedToRotate * Time.deltaTime),
                    mytransform.localEulerAngles.z);
                mytransform.localEulerAngles = mvTempAngles;
			    break;
		    case ScoringObjectsUtiliser.ObjectsState._destroyingstate:
                mvTempAngles.Set(mytransform.localEulerAngles.x,
                    Mathf.MoveTowards(mytransform.localEulerAngles.y, 0.0f, _fSpeedToRotate * Time.deltaTime),
                    mytransform.localEulerAngles.z);
                mytransform.localEulerAngles = mvTempAngles;
			    break;
		}

		if (_bRotateTowerPart)
		{
            // The spin adds at most 10 degrees per step on top of any state rotation already
            // applied this step. With _fSpeedToRotate at 1 and a 0.02 s step it adds 2 degrees;
            // the 10-degree cap applies only above speed 5.
            mvTempAngles.Set(mytransform.localEulerAngles.x,
                Mathf.MoveTowards(mytransform.localEulerAngles.y, mytransform.localEulerAngles.y + 10.0f, 100 * _fSpeedToRotate * Time.deltaTime),
                mytransform.localEulerAngles.z);
            mytransform.localEulerAngles = mvTempAngles;
		}

        if (DelayTimer.isTimerRunning)
        {
            if (DelayTimer.RunTimer())
            {

            }
            else
            {
				// Ends the spin and hands the part to the scoring state's turn toward yaw 180.
				changeToScoring();
            }
        }
    }

    void OnCollisionEnter(Collision other)
	{
        if (other.collider.name == "BallTest(Clone)")
        {
			other.transform.GetComponent<BallScriptTest> ().destoryBall ();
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
            // Only a plain hit plays the sound and leaves the sustaining particle; a BOMB hit just
            // raises the counter.
            if (_curPowerUp == POWERUPTYPE.NOTHING)
            {
                SoundManager.Instance.PlaySFX("April 2-sfx-cricket-south africa -ball hit & rotate side of sa");
                // An index of 1 raises the second street counter, and any other value raises the
                // first.
                if (_idoomindex == 1)
                {
                    _sWiStreetHandler.increaseOrlandoCount2();
                }
                else
                {
                    _sWiStreetHandler.increaseOrlandoCount1();
                }
                Instantiate(ParticalSustaining, PointCollided, Quaternion.identity);
            }
			else if (_curPowerUp == POWERUPTYPE.BOMB)
			{
				if (_idoomindex == 1)
				{
					_sWiStreetHandler.increaseOrlandoCount2();
				}
				else
				{
					_sWiStreetHandler.increaseOrlandoCount1();
				}
			}
			// Sits outside both branches, so every accepted hit shows the score, including
			// power-up values that neither branch handles.
			_sBonusObjectCreator.createScoreText(scoreToBeAdded, PointCollided, Color.white);
        }      
    }

	public void changeStateToNormal()
	{
		_bRotateTowerPart = true;

		DelayTimer.isTimerRunning = true;
		DelayTimer.StartTimerValue = Time.time;
		DelayTimer.TimerNeededValue = 0.5f;
	}

	void changeToScoring()
	{
		_bRotateTowerPart = false;
		_objectsState = ScoringObjectsUtiliser.ObjectsState._scoringState;
	}

	public void showParticleForRotation()
	{
		// Spawns the destroy particle one unit below the part's world position.
		Instantiate (ParticalForDestroying, new Vector3 (mytransform.position.x, mytransform.position.y - 1.0f, mytransform.position.z), Quaternion.identity);
	}
}
