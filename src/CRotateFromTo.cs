using UnityEngine;

/// <summary>
/// Turns a target's localEulerAngles evenly from one value to another over a duration.
/// </summary>
public class CRotateFromTo : CAction
{
	private GameObject mTarget;
	private Vector3 mvFrom;
	private Vector3 mvTo;
	private float mfDuration;
	private float mfElapsed;
	
	/// <summary>
	/// Sets the rotation up; it starts with runAction. Angles are lerped as given, so 350 to 360
	/// is a 10 degree turn.
	/// </summary>
	public void actionWith(GameObject pTarget, Vector3 pFrom, Vector3 pTo, float pDuration)
	{
		mTarget = pTarget;
		mvFrom = pFrom;
		mvTo = pTo;
		mfDuration = pDuration;
	}
	
	public override void runAction()
	{
		mfElapsed = 0.0f;
		mbRunning = true;
		mTarget.transform.localEulerAngles = mvFrom;
	}
	
	void Update()
	{
		if(!mbRunning)
			return;
		
		mfElapsed += Time.deltaTime;
		if(mfElapsed >= mfDuration)
		{
			finish();
		}
		else
		{
			mTarget.transform.localEulerAngles = Vector3.Lerp(mvFrom, mvTo, mfElapsed / mfDuration);
		}
	}
	
	void finish()
	{
		mTarget.transform.localEulerAngles = mvTo;
		actionDone();
	}
}
