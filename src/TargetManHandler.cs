/*
 * Drives pop-up target men. An instance with _Index 0 rises to its scoring height. A ball hit with
 * no power-up, or a direct BOMB call, shows a score scaled by the street's finished-man count,
 * plays the child animation and removes the man after a delay. CreateObjects spawns the next trio,
 * alternating between two sets of child markers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TargetManHandler:WiScoringObjects {
		Transform mytransform;
		public int _Index;
		public GameObject _gTargetManObj;
		Vector3 mvTempPos;
		int counter= 0;
		float _fdestroyingTime = 1.0f;
		/// <summary>
		/// Target height for the rise in FixedUpdate; CreateObjects places new men at y −4.5, below
		/// it.
		/// </summary>
		float _fNeededYPosition= -0.7f;


		void Start(){
				InitElements ();
				EventManager.Replay += new EventManager.GameEvent (Replay);
				EventManager.GameOver += new EventManager.GameEvent (Replay);
				EventManager.Quit += new EventManager.GameEvent (Replay);
				mytransform = transform;
		}

		void FixedUpdate(){
				if (_Index == 0 && _objectsState == ObjectsState._initialisedState) {
						// MoveTowards returns the target exactly once it is within one step, so
						// Approximately then succeeds; until that happens CollidedThis ignores
						// hits because the state is not yet scoring.
						mvTempPos.Set (mytransform.position.x, Mathf.MoveTowards (mytransform.position.y, _fNeededYPosition, _fSpeedToMove * Time.deltaTime), mytransform.position.z);
						mytransform.position = mvTempPos;
						if (Mathf.Approximately (mytransform.position.y,_fNeededYPosition)) {
								_objectsState = ObjectsState._scoringState;
						}
				}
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
				SoundManager.Instance.PlaySFX ("April 1-Cricket sfx-west indies & south africa-board men hit");
				if (_curPowerUp == POWERUPTYPE.NOTHING) {
						if (_objectsState == ObjectsState._scoringState) {
								_objectsState = ObjectsState._destroyingstate;
								sGameManager.BillhitStatus = 1;
								// The multiplier counts men already finished: with none it is ×1,
								// after two it is ×3. The count only rises in destroythis after
								// the one-second wait, so two men hit within that second show the
								// same multiplier.
								_sBonusObjectCreator.createScoreText (scoreToBeAdded * (_sWiStreetHandler._iManTargetCount + 1), PointCollided, Color.white);
								mytransform.GetChild (0).GetComponent<Animation> ().Play ("Take 001");
								Instantiate (ParticalForDestroying, PointCollided, Quaternion.identity);
								StartCoroutine (destroythis ());
						}
				} else if (_curPowerUp== POWERUPTYPE.BOMB){
						if (_objectsState == ObjectsState._scoringState) {
								_objectsState = ObjectsState._destroyingstate;
								sGameManager.BillhitStatus = 1;
								_sBonusObjectCreator.createScoreText (scoreToBeAdded * (_sWiStreetHandler._iManTargetCount + 1), PointCollided, Color.white);
								mytransform.GetChild (0).GetComponent<Animation> ().Play ("Take 001");
								Instantiate (ParticalForDestroying, PointCollided, Quaternion.identity);
								StartCoroutine (destroythis ());
						}
				}
		}


		IEnumerator destroythis(){
				yield return new WaitForSeconds (_fdestroyingTime);
				// The third count here makes the street handler start its timer for the next wave.
				_sWiStreetHandler.increaseManTargetCount ();
				Replay();
		}

		public void CreateObjects(){
				// Even calls use children 0 to 2 and odd calls 3 to 5, so the transform needs at
				// least six children; each man gets its marker's x and z, y −4.5 and the marker's
				// rotation.
				if (counter % 2 == 0) {						
						for (int i = 0; i < 3; i++) {
								Quaternion prefabrot = mytransform.GetChild (i).transform.rotation;
								Instantiate (_gTargetManObj, new Vector3 (mytransform.GetChild (i).position.x, -4.5f, mytransform.GetChild (i).position.z), prefabrot);
						}
				}else {
						for (int i = 3; i < 6; i++) {
								Quaternion prefabrot = mytransform.GetChild (i).transform.rotation;
								Instantiate (_gTargetManObj, new Vector3 (mytransform.GetChild (i).position.x, -4.5f, mytransform.GetChild (i).position.z), prefabrot);
						}
				}
				counter++;
		}

		void Replay(){
				EventManager.Replay -= new EventManager.GameEvent (Replay);
				EventManager.GameOver -= new EventManager.GameEvent (Replay);
				EventManager.Quit -= new EventManager.GameEvent (Replay);
				Destroy (gameObject);
		}
}
