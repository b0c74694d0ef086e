using UnityEngine;

/// <summary>
/// Calls a method when run, then completes.
/// </summary>
public class CCallFunc : CAction
{
	private CCallFuncCallback mCallBack;
	
	public void actionWithCallBack(CCallFuncCallback pCallBack)
	{
		mCallBack = pCallBack;
	}
	
	public override void runAction()
	{
		mbRunning = true;
		mCallBack();
		actionDone();
	}
}
