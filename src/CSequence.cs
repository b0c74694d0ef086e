using UnityEngine;

/// <summary>
/// Runs actions one after another: each starts when the one before it completes, and the sequence
/// completes after the last. It does not destroy its object; the owner does (TrayMenu destroys it
/// in the last action's callback).
/// </summary>
public class CSequence : CAction
{
	private CAction[] mActions = new CAction[0];
	private int miNext = 0;
	
	public void actionWithActions(CAction[] pActions)
	{
		mActions = pActions;
	}
	
	public override void runAction()
	{
		mbRunning = true;
		miNext = 0;
		runNext();
	}
	
	void runNext()
	{
		if(!mbRunning)
			return;
		
		if(miNext >= mActions.Length)
		{
			actionDone();
			return;
		}
		
		CAction lAction = mActions[miNext];
		miNext++;
		lAction._OnActionDone = runNext;
		lAction.runAction();
	}
}
