/*
 * Shows one instruction message picked at random for the current country. After the entry
 * animation finishes, it adds up elapsed time on each physics step and closes itself once
 * _fDelayTime is reached, or as soon as the time-attack HUD object found at start no longer
 * exists. Closing switches the manager to Exiting with a callback that destroys the screen's
 * GameObject.
 */
using UnityEngine;

public class InstructionScreenGUIItemsManager : GUIItemsManager
{
	public string[] SAInstructionMsg;
	
	public string[] WIInstructionMsg;
	
	public string[] INDInstructionMsg;
	
	private GUIItemsManager _manager;

	public float	_fDelayTime;
	
	private bool mbpause;
	
	private float startTime;
	
	public GUIText InsructionText;
	
	private GameObject mbGamePlayHUDObj;

	private void Start()
	{
		Init();
		
		if(GameManager.instance._eCOUNTRY == COUNTRY.SA)
		{
			// Random.Range with int bounds never returns the upper bound, so any entry can be
			// picked; the active country's array needs at least one entry.
			InsructionText.text = SAInstructionMsg[Random.Range(0, SAInstructionMsg.Length)];
		}
		else if(GameManager.instance._eCOUNTRY == COUNTRY.WI)
		{
			InsructionText.text = WIInstructionMsg[Random.Range(0, WIInstructionMsg.Length)];
		}
		
		if (GameManager.instance._eCOUNTRY == COUNTRY.IND) {
			InsructionText.text = INDInstructionMsg[Random.Range(0, INDInstructionMsg.Length)];
		}
		
		mbGamePlayHUDObj = GameObject.Find("TimeAttackHUDScreen(Clone)");
	}
	
	public override void OnEntryAnimationCompleted()
	{
		startTime = 0;
		mbpause = true;
	}

	private void FixedUpdate()
	{
		if(mbpause)
		{
			startTime += Time.deltaTime;
			if(startTime >= _fDelayTime)
			{
				mbpause = false;
				closeScreen();
			}
			
			if(mbGamePlayHUDObj == null)
			{
				mbpause = false;
				closeScreen();
			}
		}
	}
	
	private void closeScreen()
	{
		_manager = (InstructionScreenGUIItemsManager)GetComponent("InstructionScreenGUIItemsManager");
        _manager.onExitCompleteCallBack = managerExitCallBack;
		_manager.State = eGUI_ITEMS_MANAGER_STATE.Exiting;
	}
	
	private void managerExitCallBack()
	{
		Destroy(this.gameObject);
	}
}
