/*
 * A timed HUD popup that shows the current objective, the level progress as a whole percentage,
 * and the score multiplier. Once the entry animation ends, the multiplier is tinted for some
 * countries and a timer starts. When _fDelayTime seconds have passed, the exit animation runs, and
 * its callback destroys the popup. Selections do nothing.
 */
using UnityEngine;

public class ObjectivePopupGUIItemsManager : GUIItemsManager {

	GUIItemsManager 	_manager; 
	
	public float		_fDelayTime; 
	bool				mbpause ;
	float				startTime ; 
	
	public GUIText		_ObjectiveTextObj;
	public GUIText		_ProgressTextObj;
	public GUIText      _MultiplierText;
	public Transform    _ProgressObj;
	
	//sGemeManagerScript holds all Game related properties in this class
	private GameManager	sGameManager;
	
	//for each gui related objects we use guiHandler variable
	
	private GUIHandler sGUIHandler;
	// Use this for initialization
	void Start () 
	{
		Init();
		sGameManager = GameManager.instance;
		
		sGUIHandler = sGameManager._sGUIHandler;
		

		
		_ObjectiveTextObj.guiText.text = sGUIHandler.getObjectiveInGamePlayHUD();
		// The value is floored, then clamped to 0–100: 103.7 shows as 100, and -2.5 floors to -3
		// and shows as 0.
		int progression = Mathf.FloorToInt(GameManager.instance._ProgressionOfLevel);
		if(progression<=0)
			progression=0;
		else if (progression>=100)
			progression=100;
			
		_ProgressTextObj.text = "Progress  :  "+progression + "%";

		_MultiplierText.text = "X"+GameManager.instance.IncrementScoreMultiplier;
	}
	
	
	public override void OnSelectedEvent (GUIItem item)
	{
		if (meState != eGUI_ITEMS_MANAGER_STATE.Settled)
			return;
	}
	
	public override void OnEntryAnimationCompleted ( )
	{
		// WI turns the multiplier blue and IND turns it yellow; GB and any other country keep the
		// default colour. Both the text colour and the material colour are set.
		if(sGameManager._eCOUNTRY!= COUNTRY.GB)
		{
			if(sGameManager._eCOUNTRY == COUNTRY.WI)
			{
				_MultiplierText.guiText.color = Color.blue;
				_MultiplierText.guiText.material.color = Color.blue;
			}
			else if(sGameManager._eCOUNTRY == COUNTRY.IND)
			{
				_MultiplierText.guiText.color = Color.yellow;
				_MultiplierText.guiText.material.color = Color.yellow;
			}
		}
			
		startTime = 0;
		mbpause = true ;
	}
	
	void FixedUpdate () 
	{	
		if(mbpause)
		{
			// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the timer advances
			// by one physics step per call.
			startTime += Time.deltaTime ;
			if(startTime >= _fDelayTime)
			{
				
				// Clearing the flag first makes the exit start only once.
				mbpause = false;
				closeScreen();
				
			}
		}
	}
	
	
	
	void closeScreen()
	{
		
		_manager = GetComponent<ObjectivePopupGUIItemsManager>();
		_manager.onExitCompleteCallBack = managerExitCallBack;
		_manager.State = eGUI_ITEMS_MANAGER_STATE.Exiting;
	}	
	
	
	private void managerExitCallBack()
	{
		Destroy(this.gameObject);
	}
}
