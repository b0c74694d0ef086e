using UnityEngine;

/// <summary>
/// Base of the actions (CRotateFromTo, CCallFunc, CSequence). An action sits on a throwaway
/// object, does nothing until runAction, and calls _OnActionDone once when it completes.
/// Destroying its object stops it.
/// </summary>
public class CAction : MonoBehaviour
{
	public CCallFuncCallback _OnActionDone;
	
	protected bool mbRunning = false;
	
	/// <summary>
	/// The base action completes at once.
	/// </summary>
	public virtual void runAction()
	{
		mbRunning = true;
		actionDone();
	}
	
	protected void actionDone()
	{
		mbRunning = false;
		if(_OnActionDone != null)
			_OnActionDone();
	}
}
