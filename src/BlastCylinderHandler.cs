/*
 * Scores a cylinder when a ball clone hits it. The ball is always destroyed, and with no power-up
 * active the cylinder awards points, bumps the street's cylinder count and removes itself.
 */
using UnityEngine;

public class BlastCylinderHandler:SAScoringObjects {

		void Start(){
				InitElements ();
		}

		void OnCollisionEnter(Collision other){
				if (other.collider.name == "BallTest(Clone)") {
						other.transform.GetComponent<BallScriptTest> ().destoryBall ();
						if (sPowerUpController.ePowerUpType == POWERUPTYPE.NOTHING) {
								CollidedThis (other.transform, other.contacts [0].point,POWERUPTYPE.NOTHING);
						}
				}
		}

		public	override void CollidedThis(Transform other,Vector3 PointCollided,POWERUPTYPE _curPowerUp){
				// The state flips to destroying before anything else, so the award happens once: a
				// second call in the same frame, before Destroy takes effect at frame end, does
				// nothing.
				if (_objectsState == ObjectsState._scoringState) {
						_objectsState = ObjectsState._destroyingstate;
						sGameManager.BarrelhitStatus = 1;
						_sBonusObjectCreator.createScoreText (scoreToBeAdded, PointCollided, new Color (1,0,0, 1));
						_sSAStreetHandler.CylinderCountStatus++;
						CheckChainCompletion ();
						SoundManager.Instance.PlaySFX ("April 1-Cricket sfx- west indies- blast");
						if (_curPowerUp == POWERUPTYPE.NOTHING) {
								Instantiate (ParticalForDestroying, transform.position, Quaternion.identity);
                        }
						Destroy (gameObject);
				}
		}

		void CheckChainCompletion(){
				
		} 

}
