/*
 * Handles three kinds of street prop chosen by _VanType. A LIGHT blinks between two materials,
 * flies along a projectile arc when hit, is hidden two seconds later and counts toward the
 * street's van tally; the street's vanResetEvent lowers it so it rises back into place. A CONE
 * swings its yaw toward 250 degrees; a hit swings it toward 150, resets the lights, spawns two
 * bonuses and destroys it half a second later. A VAN hit only plays particles and notifies the
 * parent's AnimationCheck.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VanHandler:WiScoringObjects {

		Transform mytransform;
		public Material _GlowMaterial;
		public Material _NormalMaterial;
		public float _fdelayTime;
		public float _fVelocity;
		public float _fRange;
		public float _fAngle;
		int _ncountIndex;
		float mfX;
		Vector3 _InitialPos;
		Vector3 mvTempPos = new Vector3 (0, 0, 0);
		Vector3 mvTempAngles = new Vector3 (0, 0, 0);

		/// <summary>
		/// Both timers are advanced in FixedUpdate: DisablingTimer hides a hit light after 2 s, and
		/// DestroyingTimer removes a hit cone after 0.5 s.
		/// </summary>
		TimerCount DisablingTimer = new TimerCount();
		TimerCount DestroyingTimer = new TimerCount();

		public enum VANTYPE{
				LIGHT,
				VAN,
				CONE
		}
		public VANTYPE _VanType;


		void Start(){
				InitElements ();
				mytransform = transform;
				_InitialPos = mytransform.position;
				if (_VanType == VANTYPE.LIGHT) {
						StartCoroutine (changematerial (_fdelayTime));
						// Only lights subscribe, so a cone hit resets every light that has
						// started.
						_sWiStreetHandler.vanResetEvent += vanResetEvent;
				}
		}

		void FixedUpdate(){
				switch (_objectsState) {
				case ObjectsState._initialisedState:
						if (_VanType == VANTYPE.CONE) {											
								mvTempAngles.Set (mytransform.eulerAngles.x, Mathf.MoveTowards (mytransform.eulerAngles.y, 250f, _fSpeedToRotate * Time.deltaTime), mytransform.eulerAngles.z);
								mytransform.eulerAngles = mvTempAngles;
						} else if (_VanType == VANTYPE.LIGHT) {											
								// A light lowered by vanResetEvent climbs back to its starting
								// height here.
								mvTempPos.Set (mytransform.position.x , Mathf.MoveTowards (mytransform.position.y, _InitialPos.y, _fSpeedToMove * Time.deltaTime), mytransform.position.z);
								mytransform.position = mvTempPos;
						}
						break;
				case ObjectsState._destroyingstate:
						if (_VanType == VANTYPE.LIGHT) {
								// mfX is the horizontal distance travelled, growing at _fVelocity
								// per second up to _fRange. Height follows y = x·tanθ −
								// 9.8·x²/(2v²cos²θ): with 45° and velocity 10, at x = 5 the light
								// is 5 − 2.45 = 2.55 above its start, while it moves −x in X and
								// x/5 in Z.
								mfX = Mathf.MoveTowards (mfX, _fRange, Time.deltaTime * _fVelocity);
								mvTempPos.Set (_InitialPos.x - mfX, _InitialPos.y + (mfX * Mathf.Tan (_fAngle * Mathf.PI / 180) - 9.8f * mfX * mfX / (2f * _fVelocity * _fVelocity * Mathf.Cos (_fAngle * Mathf.PI / 180) * Mathf.Cos (_fAngle * Mathf.PI / 180))), _InitialPos.z + (mfX / 5));
								mytransform.position = mvTempPos;
								// Spinning stops once the arc reaches _fRange, and the light rests
								// there until the disabling timer hides it.
								if (mfX < _fRange) {
										transform.Rotate (-Vector3.up * Time.deltaTime * _fSpeedToRotate, Space.Self);
								}
						} else if (_VanType == VANTYPE.CONE) {											
								mvTempAngles.Set (mytransform.eulerAngles.x, Mathf.MoveTowards (mytransform.eulerAngles.y, 150f, _fSpeedToRotate * Time.deltaTime), mytransform.eulerAngles.z);
								mytransform.eulerAngles = mvTempAngles;
						}
						break;
				}
				if (DisablingTimer.isTimerRunning) {
						if (!DisablingTimer.RunTimer ()) {
								disableThis ();
						}
				}
				if (DestroyingTimer.isTimerRunning) {
						if (!DestroyingTimer.RunTimer ()) {
								destroythis ();
						}
				}
		}

		void OnCollisionEnter(Collision other){
				if (other.collider.name == "BallTest(Clone)") {
						other.transform.GetComponent<BallScriptTest> ().destoryBall ();
						// With a power-up active the ball is only removed here, so the BOMB
						// branches in CollidedThis are reached only by direct calls.
						if (sPowerUpController.ePowerUpType == POWERUPTYPE.NOTHING) {
								CollidedThis (other.transform, other.contacts [0].point,POWERUPTYPE.NOTHING);
						}
				}
		}
		/// <summary>
		/// Blocks repeated CollidedThis calls until the next fixed-update step, when
		/// resetCollidedConditions clears it.
		/// </summary>
		bool mbISHitted;
		IEnumerator resetCollidedConditions(){
				yield return new WaitForFixedUpdate ();
				mbISHitted = false;
		}
		public	override void CollidedThis(Transform other,Vector3 PointCollided,POWERUPTYPE _curPowerUp){

				if (!mbISHitted) {
						mbISHitted = true;
						StartCoroutine (resetCollidedConditions());
						SoundManager.Instance.PlaySFX ("April 2- sfx- south africa-ball hit on van");
						if (_curPowerUp == POWERUPTYPE.NOTHING) {
								if (_VanType == VANTYPE.LIGHT) {
										_objectsState = ObjectsState._destroyingstate;
										Instantiate (ParticalForDestroying, PointCollided, Quaternion.identity);
										Instantiate (ParticalSustaining, PointCollided, Quaternion.identity);
										startDisabling ();
										_sWiStreetHandler.increaseVanCount ();
										// The status is set to 1 just before, so the text always
										// shows 200.
										sGameManager.GellatoChainhitStatus = 1;
										_sBonusObjectCreator.createScoreText (200 * sGameManager.GellatoChainhitStatus, PointCollided, Color.white);
								} else if (_VanType == VANTYPE.CONE) {
										_objectsState = ObjectsState._destroyingstate;
										Instantiate (ParticalForDestroying, PointCollided, Quaternion.identity);
										StartDestroying ();
										// Invokes vanResetEvent, restoring every subscribed light.
										_sWiStreetHandler.ResetVanObjects ();
										_sBonusObjectCreator.createObject (new Vector3 (-5f, 2f, 26f), new Vector3 (-5f, 4f, 26f), new Vector3 (0f, -15f, 270f), BONUSAMOUNTTYPE._Add5Balls, 0);
										_sBonusObjectCreator.createObject (new Vector3 (-5f, 2f, 26f), new Vector3 (-5f, 0.5f, 26f), new Vector3 (0f, -15f, 270f), BONUSAMOUNTTYPE._1000score, 0);
								} else if (_VanType == VANTYPE.VAN) {
										Instantiate (ParticalForDestroying, PointCollided, Quaternion.identity);
										// A VAN changes no state, so it can score again on a later
										// step.
										mytransform.parent.GetComponent<AnimationCheck> ().HittedThis ();
								}
						} else if (_curPowerUp== POWERUPTYPE.BOMB){
								if (_VanType == VANTYPE.LIGHT) {
										_objectsState = ObjectsState._destroyingstate;
										startDisabling ();
										_sWiStreetHandler.increaseVanCount ();
										sGameManager.GellatoChainhitStatus = 1;
										_sBonusObjectCreator.createScoreText (200 * sGameManager.GellatoChainhitStatus, PointCollided, Color.white);
								} else if (_VanType == VANTYPE.CONE) {
										_objectsState = ObjectsState._destroyingstate;
										StartDestroying ();
										_sWiStreetHandler.ResetVanObjects ();
										_sBonusObjectCreator.createObject (new Vector3 (-5f, 2f, 26f), new Vector3 (-5f, 4f, 26f), new Vector3 (0f, -15f, 270f), BONUSAMOUNTTYPE._1000score, 0);
										_sBonusObjectCreator.createObject (new Vector3 (-5f, 2f, 26f), new Vector3 (-5f, 0.5f, 26f), new Vector3 (0f, -15f, 270f), BONUSAMOUNTTYPE._1000score, 0);
								} else if (_VanType == VANTYPE.VAN) {
										Instantiate (ParticalForDestroying, PointCollided, Quaternion.identity);
										mytransform.parent.GetComponent<AnimationCheck> ().HittedThis ();
								}
						}
				}
 		}

		IEnumerator changematerial(float _time){
				yield return new WaitForSeconds (_time);
				// Even counts apply the normal material and odd counts the glow; after the first
				// _fdelayTime wait, the coroutine restarts itself every 0.7 s.
				if (_ncountIndex % 2 == 0) {
						GetComponent<MeshRenderer> ().material = _NormalMaterial;
				} else {
						GetComponent<MeshRenderer> ().material = _GlowMaterial;
				}
				_ncountIndex++;
				StartCoroutine (changematerial (0.7f));
		}

		void startDisabling(){
				DisablingTimer.isTimerRunning = true;
				DisablingTimer.StartTimerValue = Time.time;
				DisablingTimer.TimerNeededValue = 2.0f;
		}

		void disableThis(){			
				// Zeroing mfX lets the arc start from the beginning on the next hit; the light
				// goes back to _InitialPos while hidden.
				_objectsState = ObjectsState._initialisedState;
				mfX = 0;
				gameObject.SetActive (false);
				mytransform.position = _InitialPos;
		}

		void StartDestroying(){
				DestroyingTimer.isTimerRunning = true;
				DestroyingTimer.StartTimerValue = Time.time;
				DestroyingTimer.TimerNeededValue = 0.5f;
		}

		void destroythis(){
				Destroy (gameObject);
		}


		void	vanResetEvent(){
				// A light still active still blinks, so only a hidden one starts blinking again.
				bool lbIsBlinking = mytransform != null && gameObject.activeSelf;
				if (mytransform != null) {
						// Lowers the light by its own height; the initialised state in FixedUpdate
						// then raises it back to _InitialPos.y.
						mytransform.position = new Vector3 (mytransform.position.x, mytransform.position.y - mytransform.localScale.y, mytransform.position.z);
						mytransform.localEulerAngles = Vector3.zero;
						_objectsState = ObjectsState._initialisedState;
				}
				if (mytransform != null) {
						// Resetting _ncountIndex makes the restarted blink cycle begin with the
						// normal material.
						GetComponent<MeshRenderer> ().material = _NormalMaterial;
						gameObject.SetActive (true);
						_ncountIndex = 0;
				}
				if (!lbIsBlinking)
						StartCoroutine (changematerial (_fdelayTime));
		}

}
