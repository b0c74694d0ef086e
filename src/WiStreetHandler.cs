/*
 * Coordinates the street's shared counters and bonus spawns. Three hits on either house row start
 * a 1.5 s timer that resets the row, and they also spawn a bonus pair. Every sixth light hit
 * spawns a cone and a five-ball bonus. Every third finished target man starts a 0.5 s timer for
 * the next wave, and a first wave follows 1.5 s after Start. Timers only advance in FixedUpdate,
 * and Replay, next level or quit unsubscribe the handler and destroy it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WiStreetHandler:MonoBehaviour {

		public delegate void WiEvents();

		/// <summary>
		/// Spawn data for one house row: every bonus of the row shares GenerationPoint, while
		/// _GenerationPoints gives each of six bonuses its own position, two per round.
		/// </summary>
		[System.Serializable]
		public class GENERATIONCLASS{		
				public Vector3 GenerationPoint;
				public List<Vector3> _GenerationPoints;
				public Vector3	BonusRoation = new Vector3 (0f, -15f, 270f);
		}


		public GameObject _gConeObject;

		public GameObject[] _gOrlandoHouseObjects1;
		public GameObject[] _gOrlandoHouseObjects2;

		public GameObject 	 _ScoreText;
		public GameObject 	 _BallText;

		public List<GENERATIONCLASS> OrlandoGenerationClass;
		public List<BONUSAMOUNTTYPE>  _OrlandoBonus;

		int miOrlandoCount1 = 0;
		int miOrlandoCount2 = 0;

		public int orlando_count1;
		public int orlando_count2;
		public int _iVanCount;
		public int _iManTargetCount;

		public TargetManHandler _sTargetManHandler;
		/// <summary>
		/// Lights add their reset handler in VanHandler.Start, and ResetVanElements invokes all of
		/// them at once.
		/// </summary>
		public WiStreetHandler.WiEvents vanResetEvent;

		private BonusObjectsCreator _sBonusObjectCreator;
		private GameManager _sGameManager;
		public ScoreSeparator _scoreSeparator;

		TimerCount Orlando1Timer = new TimerCount();
		TimerCount Orlando2Timer = new TimerCount();
		TimerCount DelayTimer = new TimerCount();


		void Start(){
				_sGameManager = GameManager.instance;
				_sBonusObjectCreator = _sGameManager._sBonusObjectsCreator;
				// Points the level HUD at this street's ball and score text meshes.
				_sGameManager._LevelHudHandler._BallCountMesh =  _BallText.GetComponent<TextMesh> ();
				_sGameManager._LevelHudHandler._ScoreMesh =  _ScoreText.GetComponent<TextMesh> ();
				EventManager.GameStart += new EventManager.GameEvent (OnGameStartEvent);
				EventManager.Replay += new EventManager.GameEvent (Replay);
				EventManager.GameNextLevel += new EventManager.GameEvent (Replay);
				EventManager.Quit += new EventManager.GameEvent (Replay);
				// This timer spawns the first wave of target men 1.5 s after the street starts.
				DelayTimer.isTimerRunning = true;
				DelayTimer.StartTimerValue = Time.time;
				DelayTimer.TimerNeededValue = 1.5f;
		}

		void OnGameStartEvent(){
				_sBonusObjectCreator.createBallonDummy (UnityEngine.Random.Range (0f, 1f));
				_sBonusObjectCreator.createCarDummy (2.0f);
		}

		void FixedUpdate(){
				if (Orlando1Timer.isTimerRunning) {
						if (!Orlando1Timer.RunTimer ()) {
								checkOrlandoCount1Status ();
						}
				}
				if (Orlando2Timer.isTimerRunning) {
						if (!Orlando2Timer.RunTimer ()) {
								checkOrlandoCount2Status ();
						}
				}
				if (DelayTimer.isTimerRunning) {
						if (!DelayTimer.RunTimer ()) {
								createManTargets (0);
						}
				}
		}

		public void increaseOrlandoCount1(){
				_sGameManager.Orlando1ChainhitStatus = 1;
				// Clamping to 2 makes hits beyond the third reuse the last house; while the timer
				// runs, the count can reach 3 again without a second bonus.
				if (orlando_count1 > 2) {
						orlando_count1 = 2;
				}
				_gOrlandoHouseObjects1 [orlando_count1].GetComponent<OrlandoHandler> ().changeStateToNormal ();
				_gOrlandoHouseObjects1 [orlando_count1].GetComponent<OrlandoHandler> ().showParticleForRotation ();
				orlando_count1++;
				// For example, hits one to three light houses 0, 1 and 2. The third hit starts the
				// timer, and on expiry checkOrlandoCount1Status zeroes the count and sets all
				// three houses to destroying.
				if (orlando_count1 == 3 && !Orlando1Timer.isTimerRunning) {
						Orlando1Timer.isTimerRunning = true;
						Orlando1Timer.StartTimerValue = Time.time;
						Orlando1Timer.TimerNeededValue = 1.5f;
						createBonusfromOrlando (1);
				}
		}

		public void increaseOrlandoCount2(){
				_sGameManager.Orlando2ChainhitStatus = 1;
				if (orlando_count2 > 2) {
						orlando_count2 = 2;
				}
				_gOrlandoHouseObjects2 [orlando_count2].GetComponent<OrlandoHandler> ().changeStateToNormal ();
				_gOrlandoHouseObjects2 [orlando_count2].GetComponent<OrlandoHandler> ().showParticleForRotation ();
				orlando_count2++;
				// Same rules as increaseOrlandoCount1, for the second row.
				if (orlando_count2 == 3 && !Orlando2Timer.isTimerRunning) {
						Orlando2Timer.isTimerRunning = true;
						Orlando2Timer.StartTimerValue = Time.time;
						Orlando2Timer.TimerNeededValue = 1.5f;
						createBonusfromOrlando (2);
				}
		}

		void checkOrlandoCount1Status(){
				orlando_count1 = 0;
				for (int i = 0; i < 3; i++) {
						// Indexes 0 to 2, so the row array needs at least three houses.
						_gOrlandoHouseObjects1 [i].GetComponent<OrlandoHandler>()._objectsState = ScoringObjectsUtiliser.ObjectsState._destroyingstate;
				}
		}
		void checkOrlandoCount2Status(){
				orlando_count2 = 0;
				for (int i = 0; i < 3; i++) {
						_gOrlandoHouseObjects2 [i].GetComponent<OrlandoHandler>()._objectsState = ScoringObjectsUtiliser.ObjectsState._destroyingstate;
				}
		}


		/// <summary>
		/// Each row's round counter cycles 1, 2, 3, and round n uses generation points 2n−2 and
		/// 2n−1: round 2 uses points 2 and 3, and round 3 wraps the counter to 0. Row 1 pays 5000
		/// and 10000 score bonuses, row 2 three balls and a score multiplier.
		/// </summary>
		void createBonusfromOrlando(int index){
				if (index == 1) {
						miOrlandoCount1++;
						if (miOrlandoCount1 == 1) {
								_sBonusObjectCreator.createObject (OrlandoGenerationClass [0].GenerationPoint, OrlandoGenerationClass [0]._GenerationPoints [0], OrlandoGenerationClass [0].BonusRoation, BONUSAMOUNTTYPE._5000score, 0);
								_sBonusObjectCreator.createObject (OrlandoGenerationClass [0].GenerationPoint, OrlandoGenerationClass [0]._GenerationPoints [1], OrlandoGenerationClass [0].BonusRoation, BONUSAMOUNTTYPE._10000score, 0);
						} else if (miOrlandoCount1 == 2) {
								_sBonusObjectCreator.createObject (OrlandoGenerationClass [0].GenerationPoint, OrlandoGenerationClass [0]._GenerationPoints [2], OrlandoGenerationClass [0].BonusRoation, BONUSAMOUNTTYPE._5000score, 0);
								_sBonusObjectCreator.createObject (OrlandoGenerationClass [0].GenerationPoint, OrlandoGenerationClass [0]._GenerationPoints [3], OrlandoGenerationClass [0].BonusRoation, BONUSAMOUNTTYPE._10000score, 0);
						} else if (miOrlandoCount1 == 3) {							
								miOrlandoCount1 = 0;
								_sBonusObjectCreator.createObject (OrlandoGenerationClass [0].GenerationPoint, OrlandoGenerationClass [0]._GenerationPoints [4], OrlandoGenerationClass [0].BonusRoation, BONUSAMOUNTTYPE._5000score, 0);
								_sBonusObjectCreator.createObject (OrlandoGenerationClass [0].GenerationPoint, OrlandoGenerationClass [0]._GenerationPoints [5], OrlandoGenerationClass [0].BonusRoation, BONUSAMOUNTTYPE._10000score, 0);
						}
				} else if (index == 2) {
						miOrlandoCount2++;
						if (miOrlandoCount2 == 1) {
								_sBonusObjectCreator.createObject (OrlandoGenerationClass [1].GenerationPoint, OrlandoGenerationClass [1]._GenerationPoints [0], OrlandoGenerationClass [1].BonusRoation, BONUSAMOUNTTYPE._Add3Balls, 0);
								_sBonusObjectCreator.createObject (OrlandoGenerationClass [1].GenerationPoint, OrlandoGenerationClass [1]._GenerationPoints [1], OrlandoGenerationClass [1].BonusRoation, BONUSAMOUNTTYPE._ScoreMultiplier, 0);
						} else if (miOrlandoCount2 == 2) {							
								_sBonusObjectCreator.createObject (OrlandoGenerationClass [1].GenerationPoint, OrlandoGenerationClass [1]._GenerationPoints [2], OrlandoGenerationClass [1].BonusRoation, BONUSAMOUNTTYPE._Add3Balls, 0);
								_sBonusObjectCreator.createObject (OrlandoGenerationClass [1].GenerationPoint, OrlandoGenerationClass [1]._GenerationPoints [3], OrlandoGenerationClass [1].BonusRoation, BONUSAMOUNTTYPE._ScoreMultiplier, 0);
						} else if (miOrlandoCount2 == 3) {							
								miOrlandoCount2 = 0;
								_sBonusObjectCreator.createObject (OrlandoGenerationClass [1].GenerationPoint, OrlandoGenerationClass [1]._GenerationPoints [4], OrlandoGenerationClass [1].BonusRoation, BONUSAMOUNTTYPE._Add3Balls, 0);
								_sBonusObjectCreator.createObject (OrlandoGenerationClass [1].GenerationPoint, OrlandoGenerationClass [1]._GenerationPoints [5], OrlandoGenerationClass [1].BonusRoation,  BONUSAMOUNTTYPE._ScoreMultiplier, 0);
						}
				}
		}

		public void increaseVanCount(){
				// Starting from 0, five hits raise the count to 5 and the sixth resets it,
				// spawning a cone and a five-ball bonus.
				if (_iVanCount < 5) {
						_iVanCount++;
				} else {
						_iVanCount = 0;
						Instantiate (_gConeObject);
						_sBonusObjectCreator.createObject (new Vector3 (-9.8f, 5f, 25f), new Vector3 (-9.8f, 5f, 25f), new Vector3 (0f, 3f, 270f), BONUSAMOUNTTYPE._Add5Balls, 0f);
				}
		}

		public	void ResetVanObjects(){
				ResetVanElements ();
		}

		public	void increaseManTargetCount(){
				// Target men call this after their exit delay, and the third call starts a 0.5 s
				// timer that ends in createManTargets.
				_iManTargetCount++;
				if (_iManTargetCount == 3) {
						DelayTimer.isTimerRunning = true;
						DelayTimer.StartTimerValue = Time.time;
						DelayTimer.TimerNeededValue = 0.5f;
				}
		}

		void createManTargets(float delaytime){			
				// Zeroing here restores the ×1 multiplier for the new wave's first man; nothing is
				// spawned when no TargetManHandler is assigned.
				_iManTargetCount = 0;
				if (_sTargetManHandler != null) {
						_sTargetManHandler.CreateObjects ();
				}
		}

		public void createManTargetsDummy(float delaytime){
				// Starts the same 0.5 s delay as increaseManTargetCount, so a wave follows without
				// three finished men.
				DelayTimer.isTimerRunning = true;
				DelayTimer.StartTimerValue = Time.time;
				DelayTimer.TimerNeededValue = 0.5f;
		}

		public	void ResetVanElements(){
				vanResetEvent ();
		}

		void Replay(){
				// Removing a freshly created delegate works because delegates compare by target
				// and method, so every subscription from Start is dropped before the object is
				// destroyed.
				EventManager.GameStart -= new EventManager.GameEvent (OnGameStartEvent);
				EventManager.Replay -= new EventManager.GameEvent (Replay);
				EventManager.GameNextLevel -= new EventManager.GameEvent (Replay);
				EventManager.Quit -= new EventManager.GameEvent (Replay);
				Destroy (gameObject);
		}

}
