using UnityEngine;

/// <summary>
/// A one-shot timer on Time.time. The caller sets isTimerRunning, StartTimerValue (Time.time) and
/// TimerNeededValue (seconds), then calls RunTimer each frame while isTimerRunning.
/// </summary>
public class TimerCount
{
	public bool isTimerRunning;
	public float StartTimerValue;
	public float TimerNeededValue;

	/// <summary>
	/// True while less than TimerNeededValue seconds have passed since StartTimerValue. Once the
	/// time is up it clears isTimerRunning and returns false.
	/// </summary>
	public bool RunTimer()
	{
		if(Time.time - StartTimerValue < TimerNeededValue)
		{
			return true;
		}
		isTimerRunning = false;
		return false;
	}
}
