/*
 * Spawns timed waves of collectable bonuses from two independent lists of sets, a primary and a
 * secondary one, and cycles through each list in order. Each list runs the same loop in
 * FixedUpdate: an initial-delay timer runs, then the set is created through BonusObjectsCreator,
 * then a sets timer runs before the next index's delay starts. The sets timer lasts the set's
 * lifetime plus a one-second gap, but it is cut short once the hit counters reach the set's prop
 * count. Game events start the loop, pause it by disabling the component, and destroy the object
 * on replay, game over or quit.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelsHandler : MonoBehaviour {
	public LevelsDetails _CurrentLevelDetails;
	public DYNAMIC_COLLECTABLE_SETS Dynamic_Collectables;
	public DYNAMIC_COLLECTABLE_SETS Secondary_Dynamic_Collectables;
	public List<Transform> PowerUpGenerationObj;
	/// <summary>
	/// Each list uses its own pair of timers, so the primary and secondary cycles never wait on
	/// each other.
	/// </summary>
	TimerCount SetsTimer = new TimerCount();
	TimerCount InitialDelayTimer = new TimerCount();
	TimerCount SetsTimer2 = new TimerCount();
	TimerCount InitialDelayTimer2 = new TimerCount();
	GameManager sGameManager;

	int mCurrentLevelIndex = 0;
	BonusObjectsCreator sBonusObjectCreator;
	/// <summary>
	/// Index of the next set to spawn in each list; it is advanced and wrapped to 0 inside
	/// CreateSet and CreateSecondarySet.
	/// </summary>
	int msetIndex = 0, msetIndexSecondary = 0;
	/// <summary>
	/// Index of the set spawned last, used by the hit counters because the next-set index has
	/// already moved on by then.
	/// </summary>
	int mPrevSetIndex =0, mPrevSetIndex2 = 0;

	int mPresentSetCollectedIndex = 0, mPresentSetCollectedIndex2 = 0;
	/// <summary>
	/// Gap added after a set's lifetime, and the whole wait once every prop of a set has been hit.
	/// </summary>
	float mTimeDelayBetweenSets = 1f;

	// Use this for initialization
	void Start () {
		sGameManager = GameManager.instance;
		// The handlers are removed again in Replay before the object is destroyed, so the events
		// keep no reference to the destroyed object.
		EventManager.GameStart += GamePlayEvent;
		EventManager.Pause += Pause;
		EventManager.Resume += Resume;
		EventManager.Replay += Replay;
		EventManager.GameOver += Replay;
		EventManager.Quit += Replay;
		sBonusObjectCreator = sGameManager._sBonusObjectsCreator;
	}

	public int LevelIndexStatus
	{
		get { return mCurrentLevelIndex; }
		set { mCurrentLevelIndex = value;}
	}

	public int PresentSetCollectablesHitted
	{
		get{return mPresentSetCollectedIndex;}
		set{
			mPresentSetCollectedIndex = value;
			// The comparison is exact, so completion fires only on the hit that makes the count
			// equal to the set's prop count, for example the third hit of a set with three props.
			if(mPresentSetCollectedIndex == Dynamic_Collectables.Set_Of_Collectables[mPrevSetIndex].Collectable_Props.Count){
				setCompleted();
			}
		}
	}

	public int SecondaryElementsCount
	{
		get{ return mPresentSetCollectedIndex2;}
		set{ 
			mPresentSetCollectedIndex2 = value;
			if(mPresentSetCollectedIndex2 == Secondary_Dynamic_Collectables.Set_Of_Collectables[mPrevSetIndex2].Collectable_Props.Count){
				secondarySetCompleted();
			}
		}
	}
	
	public void GamePlayEvent()
	{
		// Both cycles start from their current indices, which are 0 on a fresh object.
		StartInitialDelayTimer(msetIndex);
		StartInitialDelayTimerSecondary(msetIndexSecondary);
	}
	
	void FixedUpdate()
	{
		// When the sets timer expires, the delay for msetIndex starts; that index was already
		// advanced by the previous CreateSet.
		if (SetsTimer.isTimerRunning) {
			if(SetsTimer.RunTimer() == false)
			{
				StartInitialDelayTimer(msetIndex);
			}
		}
		
		if (InitialDelayTimer.isTimerRunning) {
			if(InitialDelayTimer.RunTimer() == false)
			{
					CreateSet(msetIndex);
			}
		}
		
		if (SetsTimer2.isTimerRunning) {
			if(SetsTimer2.RunTimer() == false)
			{
				StartInitialDelayTimerSecondary(msetIndexSecondary);
			}
		}
		
		if (InitialDelayTimer2.isTimerRunning) {
			if(InitialDelayTimer2.RunTimer() == false)
			{
					CreateSecondarySet(msetIndexSecondary);
			}
		}
	}
	
	void StartInitialDelayTimer(int index)
	{
		InitialDelayTimer.isTimerRunning = true;
		InitialDelayTimer.StartTimerValue = Time.time;
		InitialDelayTimer.TimerNeededValue = Dynamic_Collectables.Set_Of_Collectables[index]._InitialDelay;
	}
	
	void StartInitialDelayTimerSecondary(int index)
	{
		InitialDelayTimer2.isTimerRunning = true;
		InitialDelayTimer2.StartTimerValue = Time.time;
		InitialDelayTimer2.TimerNeededValue = Secondary_Dynamic_Collectables.Set_Of_Collectables[index]._InitialDelay;
	}
	
	/// <summary>
	/// Spawns one bonus per prop, each at a random generating point with a random bonus value, then
	/// starts the sets timer. For example, with a lifetime of 5 s the timer is set to 5 + 1 = 6 s
	/// before the next set's delay begins.
	/// </summary>
	void CreateSet(int index)
	{
		for (int counter = 0; counter < (Dynamic_Collectables.Set_Of_Collectables[index]).Collectable_Props.Count; counter++) {
			COLLECTABLE_PROPS props = Dynamic_Collectables.Set_Of_Collectables[index].Collectable_Props[counter];
			sBonusObjectCreator.createBonusForLevel(props._GeneratingPoint[Random.Range(0,props._GeneratingPoint.Count)],props.eBonusValue[Random.Range(0,props.eBonusValue.Count)],Dynamic_Collectables.Set_Of_Collectables[index]._LifeTimeOfCollectable);
		}
		
		SetsTimer.isTimerRunning = true;
		SetsTimer.StartTimerValue = Time.time;
		SetsTimer.TimerNeededValue = Dynamic_Collectables.Set_Of_Collectables[index]._LifeTimeOfCollectable + mTimeDelayBetweenSets;
		mPrevSetIndex = index ;
		msetIndex ++;
		if((msetIndex) == Dynamic_Collectables.Set_Of_Collectables.Count)
			msetIndex = 0;
		// The hit counter is reset only after the new set exists, so hits on the earlier set are
		// not carried over.
		mPresentSetCollectedIndex = 0;
	}
	
	void CreateSecondarySet(int index)
	{
		for (int counter = 0; counter < (Secondary_Dynamic_Collectables.Set_Of_Collectables[index]).Collectable_Props.Count; counter++) {
			COLLECTABLE_PROPS props = Secondary_Dynamic_Collectables.Set_Of_Collectables[index].Collectable_Props[counter];
			
			// Sets that do not rotate spawn on every pass. Rotating sets spawn only while
			// _IsRotationObjCreated is false, and the flag is set after the last prop.
			if(Secondary_Dynamic_Collectables.Set_Of_Collectables[index]._SecondaryBonusAnimType != eSecondaryBonusAnimType.Rotating){
				sBonusObjectCreator.createSecondaryBonusForLevel(props._GeneratingPoint[Random.Range(0,props._GeneratingPoint.Count)],props.eBonusValue[Random.Range(0,props.eBonusValue.Count)],Secondary_Dynamic_Collectables.Set_Of_Collectables[index]._SecondaryBonusAnimType,Secondary_Dynamic_Collectables.Set_Of_Collectables[index]._YDiffForTarget,Secondary_Dynamic_Collectables.Set_Of_Collectables[index]._SpeedToAnimate);
			}else if(Secondary_Dynamic_Collectables.Set_Of_Collectables[index]._SecondaryBonusAnimType == eSecondaryBonusAnimType.Rotating
			         && Secondary_Dynamic_Collectables.Set_Of_Collectables[index]._IsRotationObjCreated==false){
				sBonusObjectCreator.createSecondaryBonusForLevel(props._GeneratingPoint[Random.Range(0,props._GeneratingPoint.Count)],props.eBonusValue[Random.Range(0,props.eBonusValue.Count)],Secondary_Dynamic_Collectables.Set_Of_Collectables[index]._SecondaryBonusAnimType,Secondary_Dynamic_Collectables.Set_Of_Collectables[index]._YDiffForTarget,Secondary_Dynamic_Collectables.Set_Of_Collectables[index]._SpeedToAnimate);
				if(counter == (Secondary_Dynamic_Collectables.Set_Of_Collectables[index]).Collectable_Props.Count - 1)
					Secondary_Dynamic_Collectables.Set_Of_Collectables[index]._IsRotationObjCreated = true;
			}else if(Secondary_Dynamic_Collectables.Set_Of_Collectables[index]._SecondaryBonusAnimType == eSecondaryBonusAnimType.Rotating
			         && Secondary_Dynamic_Collectables.Set_Of_Collectables[index]._IsRotationObjCreated == false){
				SecondaryElementsCount ++;
			}
		}
		
		SetsTimer2.isTimerRunning = true;
		SetsTimer2.StartTimerValue = Time.time;
		SetsTimer2.TimerNeededValue = Secondary_Dynamic_Collectables.Set_Of_Collectables[index]._LifeTimeOfCollectable + mTimeDelayBetweenSets;
		mPrevSetIndex2 = index;
		msetIndexSecondary ++;
		if((msetIndexSecondary) == Secondary_Dynamic_Collectables.Set_Of_Collectables.Count)
			msetIndexSecondary = 0;
		mPresentSetCollectedIndex2 = 0;
	}
	
	void setCompleted()
	{
		// Replacing the timer, rather than only changing its target, drops the rest of the
		// lifetime wait so the next set follows after the short gap.
		SetsTimer = new TimerCount();
		SetsTimer.isTimerRunning = true;
		SetsTimer.StartTimerValue = Time.time;
		SetsTimer.TimerNeededValue = mTimeDelayBetweenSets;
	}
	
	void secondarySetCompleted()
	{
		SetsTimer2 = new TimerCount();
		SetsTimer2.isTimerRunning = true;
		SetsTimer2.StartTimerValue = Time.time;
		SetsTimer2.TimerNeededValue = mTimeDelayBetweenSets;
	}
	
	void Pause()
	{
		// A disabled MonoBehaviour gets no FixedUpdate calls, so the timers are not checked while
		// the game is paused.
		enabled = false;
	}
	
	void Resume()
	{
		enabled = true;
	}
	
	/// <summary>
	/// The handler is shared by Replay, GameOver and Quit, and each ends this level's spawning by
	/// destroying the whole object.
	/// </summary>
	void Replay()
	{
		EventManager.GameStart -= GamePlayEvent;
		EventManager.Pause -= Pause;
		EventManager.Resume -= Resume;
		EventManager.Replay -= Replay;
		EventManager.GameOver -= Replay;
		EventManager.Quit -= Replay;
		Destroy(gameObject);
	}
}
