/*
 * Carries out two power-ups on a thrown ball. The bomb notifies scoring objects within
 * mBomberRadius and then destroys the ball. The splitter replaces the ball with three new balls at
 * its position and fires each along an arc towards its own entry in TargetsToHit.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerUpController : MonoBehaviour
{

    public POWERUPTYPE ePowerUpType;
    RaycastHit hit;

    //-------------------------------------
//bomb

    public float mBomberRadius;


    [HideInInspector]
    public GameManager sGameManager;

  //-------------------------------------
//splitter

    public GameObject _SwipeEndPosForSplitter;
    public GameObject _GBall_Prefab;
    public List<Transform> TargetsToHit;
    public List<Transform> _SplitterBalls;
    GameObject gInstantiatedEndPos;

    GameObject instantiatedBall;
    Vector3 mvPosForSplitterBalls;
    public GameObject BomBDestroyParticle;

//-------------------------------------


    Collider[] neighbourObjects;
    ScoringObjectsUtiliser sScoringObjectsUtiliser;
    /// <summary>
    /// Ball i is aimed at TargetsToHit[i], so this count must not exceed the number of targets.
    /// </summary>
    private int mSplitterCountNeeded = 3;

    /// <summary>
    /// Every scoring object within mBomberRadius is notified. The SphereCast only refreshes hit and
    /// never filters which targets are told; one that it misses is told its own position.
    /// </summary>
    public void BOMBPOWERHITTED(Transform ball)
    {
        neighbourObjects = Physics.OverlapSphere(ball.position, mBomberRadius);
        foreach (Collider neighbourObject in neighbourObjects)
        {
            sScoringObjectsUtiliser = neighbourObject.GetComponent<ScoringObjectsUtiliser>();

            if (sScoringObjectsUtiliser != null)
            {
                Vector3 lDirection = neighbourObject.transform.position - ball.position;

                // When the cast hits another collider first, or nothing, the neighbour's own
                // position replaces hit.point.
                if (Physics.SphereCast(ball.position, mBomberRadius, lDirection, out hit)
                            && hit.transform == neighbourObject.transform)
                {
                }
                else
                    hit.point = neighbourObject.transform.position;
                sScoringObjectsUtiliser.CollidedThis(ball, hit.point, POWERUPTYPE.BOMB);


            }
        }
        
        // The particle is spawned only when BallScriptTest reports _bHitted; the ball is destroyed
        // either way.
        if(ball.GetComponent<BallScriptTest>()._bHitted)
        {
            Instantiate(BomBDestroyParticle,ball.position,Quaternion.identity);
        }
        Destroy(ball.gameObject);

    }
    public void SPLITTERPOWER(Transform ball, Transform SwipeEndPos)
    {
        // The original ball is hidden and passed to destoryBall, and its position is kept so the
        // new balls start there.
        ball.gameObject.SetActive(false);
        mvPosForSplitterBalls = ball.transform.position;
        ball.GetComponent<BallScriptTest>().destoryBall();
        ThrowSplitterTest();

    }

    void ThrowSplitterTest()
    {
        for (int i = 0; i < mSplitterCountNeeded; i++)
        {
            instantiatedBall = Instantiate(_GBall_Prefab,mvPosForSplitterBalls, Quaternion.identity) as GameObject;
            instantiatedBall.GetComponent<BallScriptTest>().SetForSplitterPower();
            _SplitterBalls.Add(instantiatedBall.transform);
        }
        // Integer Random.Range excludes its upper bound, so targets 1 and 2 sit 1 or 2 units
        // above-right and below-left of target 0, keeping its z.
        TargetsToHit[1].transform.position = new Vector3(TargetsToHit[0].position.x + Random.Range(1,3),
                        TargetsToHit[0].position.y + Random.Range(1,3), TargetsToHit[0].position.z);
        TargetsToHit[2].transform.position = new Vector3(TargetsToHit[0].position.x - Random.Range(1,3),
                        TargetsToHit[0].position.y -Random.Range(1,3), TargetsToHit[0].position.z);

        AddForceToSplitter(0);
    }
    /// <summary>
    /// Fires ball targetindex at target targetindex, then calls itself for the next index, so one
    /// call with 0 fires every ball before _SplitterBalls is cleared.
    /// </summary>
    void AddForceToSplitter(int targetindex)
    {
        Transform toHit = TargetsToHit[targetindex];

        float FixedHeight = 0f;
        // Arc height rises with the target's local y: at or below -2 it is 10, up to 2 it is 15,
        // up to 6 it is 25, and above 6 it is 35. For example, a local y of 4 gives 25.
        if(toHit.localPosition.y <= -2f)
        {
            FixedHeight = 10f;
        } else if (toHit.localPosition.y > -2  && toHit.localPosition.y <= 2f)
        {
            FixedHeight = 15f;
        }else if (toHit.localPosition.y > 2  && toHit.localPosition.y <= 6f)
        {
            FixedHeight = 25f;
        }else if (toHit.localPosition.y > 6f )
        {
            FixedHeight = 35f;
        }

      Transform Objectfired = _SplitterBalls[targetindex];
        float InitialVelocity = ProjectileVelocity.InitialVelocity(toHit.position,
                                                                   Objectfired.transform, FixedHeight);

        Objectfired.rigidbody.isKinematic = false;
        // The speed is applied along the ball's own forward axis; its facing is not changed here.
        Objectfired.rigidbody.velocity = ((Objectfired.transform.forward) * InitialVelocity);
       Objectfired.GetComponent<BallScriptTest>().setLifeTimeForBall();

        if (targetindex < mSplitterCountNeeded - 1)
        {
            targetindex++;
            AddForceToSplitter(targetindex);
        }
        else
        {
            _SplitterBalls.Clear();
        }

    }

}
