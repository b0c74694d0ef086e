/*
 * Moves a cable car back and forth along its local z axis and scores ball hits on it. The parent
 * role turns around at each end. Reaching _fMinRange switches to the scoring state, which heads
 * for _fMaxRange, and reaching _fMaxRange switches to the destroying state, which heads back. Each
 * turn also shows the bonus child with a fresh random score. Hits from either role post
 * scoreToBeAdded once per physics step.
 */
using UnityEngine;
using System.Collections;

public class CableCarHandler : WiScoringObjects {

    public enum TYPE { PARENT, CABLE };
    public TYPE CableType;

    private Transform mytransform;
    public float _fMaxRange;
    public float _fMinRange;
    private GameObject BonusChildObject;
    private bool    mbISHitted;

    private Vector3 mvTempPos = new Vector3(0.0f, 0.0f, 0.0f);

    // Use this for initialization
    void Start()
    {
        InitElements();
        mytransform = transform;
        BonusChildObject = ParticalForDestroying;
    }

    void FixedUpdate()
    {
        if (CableType == TYPE.PARENT)
        {
            // MoveTowards stops exactly on its target, so these checks catch the arrival. The
            // state flip makes the next move leave the end in the same step, so each arrival
            // triggers changePath once. Example: a range of 0 to 10 at speed 2 moves 0.04 per 0.02
            // s step and turns after 250 steps.
            if (Mathf.Approximately(mytransform.localPosition.z, _fMinRange))
            {
                changePath(1);
            }
            else if (Mathf.Approximately(mytransform.localPosition.z, _fMaxRange))
            {
                changePath(2);
            }
            
            switch (_objectsState)
            {
                case ScoringObjectsUtiliser.ObjectsState._scoringState:
                    mvTempPos.Set(mytransform.localPosition.x,
                        mytransform.localPosition.y,
                        Mathf.MoveTowards(mytransform.localPosition.z, _fMaxRange, _fSpeedToMove * Time.deltaTime));
                        mytransform.localPosition = mvTempPos;
                    break;
                case ScoringObjectsUtiliser.ObjectsState._destroyingstate:
                    mvTempPos.Set(mytransform.localPosition.x,
                        mytransform.localPosition.y,
                        Mathf.MoveTowards(mytransform.localPosition.z, _fMinRange, _fSpeedToMove * Time.deltaTime));
                        mytransform.localPosition = mvTempPos;
                    break;
            }
        }
    }

    void changePath(int index)
    {

        if (index == 1)
        {
            _objectsState = ScoringObjectsUtiliser.ObjectsState._scoringState;
        }
        else if (index == 2)
        {
            _objectsState = ScoringObjectsUtiliser.ObjectsState._destroyingstate;
        }
        // The bonus child is the ParticalForDestroying object from the base class, cached in
        // Start.
        BonusChildObject.SetActive(true);
        BonusChildObject.GetComponent<BonusObjectHandler>().getRandomScore();
    }

    void OnCollisionEnter(Collision other)
    {
		if (other.collider.name == "BallTest(Clone)")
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
        // No power-up check is made here, so a hit from any caller scores the same.
        if (mbISHitted == false)
        {
            mbISHitted = true;
            StartCoroutine(resetCollidedConditions());
            sGameManager.CablecarhitStatus = 1;
            _sBonusObjectCreator.createScoreText(scoreToBeAdded, PointCollided, Color.white);
        }      
    }
}
