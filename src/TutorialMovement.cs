/*
 * Moves a tutorial arrow back and forth along its own up axis: forward for one timer period, then
 * backward for one period, repeating. A TimerCount restarted on every switch marks each leg, and
 * TutorialValues supplies the speed.
 */
using UnityEngine;

[System.Serializable]
public class TutorialValues
{
	public Vector3 _PosToCreate = new Vector3(0.0f,0.0f, 0.0f);
	public Vector3 _AnglesToCreate = new Vector3(0.0f, 0.0f, 0.0f);
	
	public int _SpeedToMove = 7;
}
public class TutorialMovement : MonoBehaviour {

	public TutorialValues _TutorialValues;

	public enum ArrowAnimationState
	{
		MoveForward,
		MoveBackWard
	};
	private ArrowAnimationState _ArrowAnimationState;
	
	TimerCount DelayTimerCount = new TimerCount();
	/// <summary>
	/// The length of each leg; at the default speed of 7, the arrow travels about 1.4 units before
	/// turning.
	/// </summary>
	private float mfDelayTime = 0.2f;

	private Transform mtTransform;
	// Use this for initialization
	void Start () {
	
		mtTransform = transform;

		StartTimer();
	}
	
	void FixedUpdate () {

		switch(_ArrowAnimationState)
		{
		case ArrowAnimationState.MoveForward:
			// Moves in world space along the arrow's own up vector, so the arrow's rotation sets
			// the direction of travel.
			mtTransform.Translate(mtTransform.up * _TutorialValues._SpeedToMove * Time.deltaTime, Space.World);
			if(DelayTimerCount.isTimerRunning)
			{
				if(DelayTimerCount.RunTimer() == false)
				{
					ChangeState(1);
				}
			}
			break;

		case ArrowAnimationState.MoveBackWard:
			mtTransform.Translate(-mtTransform.up * _TutorialValues._SpeedToMove * Time.deltaTime, Space.World);
			if(DelayTimerCount.isTimerRunning)
			{
				if(DelayTimerCount.RunTimer() == false)
				{
					ChangeState(2);
				}
			}
			break;
		}


	}

	void StartTimer()
	{
		DelayTimerCount.isTimerRunning = true;
		DelayTimerCount.StartTimerValue = Time.time;
		DelayTimerCount.TimerNeededValue = mfDelayTime;
	}

	/// <summary>
	/// Index 1 switches to moving backward and any other value switches to moving forward; the
	/// timer restarts first so that each leg gets the full delay.
	/// </summary>
	void ChangeState(int index)
	{
		StartTimer();
		if(index == 1)
			_ArrowAnimationState = ArrowAnimationState.MoveBackWard;
		else 
			_ArrowAnimationState = ArrowAnimationState.MoveForward;
	}
}
