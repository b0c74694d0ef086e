/*
 * A timed banner that names the collected power-up, using text from the GameManager. The timer
 * starts after the entry animation, counts frame time in Update, and after _fDelayTime seconds
 * starts the exit, whose callback destroys the banner. Selections do nothing.
 */
using UnityEngine;

public class PowerUpGUIItemsManager : GUIItemsManager {

	GUIItemsManager 	_manager; 
	
	public float		_fDelayTime; 
	bool				mbpause ;
	float				startTime ; 
	public GUIItemText  PowerUpTypeText;
	
	//sGemeManagerScript holds all Game related properties in this class
	private GameManager	sGameManager;
	
	// Use this for initialization
	void Start () 
	{

		sGameManager = GameManager.instance;
		Init();
		PowerUpTypeText.guiText.text = sGameManager.PowerUpTypeText;
		
	}
	
	
	public override void OnSelectedEvent (GUIItem item)
	{
		if (meState != eGUI_ITEMS_MANAGER_STATE.Settled)
			return;
	}
	
	public override void OnEntryAnimationCompleted ( )
	{
		startTime = 0;
		mbpause = true ;
	}
	
	// Update is called once per frame
	void Update () 
	{	
		if(mbpause)
		{
			// Counts real frame time, e.g. about 1.5 seconds of frames for a _fDelayTime of 1.5.
			startTime += Time.deltaTime ;
			if(startTime >= _fDelayTime)
			{
				
				// The flag is cleared before closing so the exit is requested only once.
				mbpause = false;
				closeScreen();
				
			}
		}
	}
	
	
	
	void closeScreen()
	{
		
		_manager = GetComponent<PowerUpGUIItemsManager>();
		_manager.onExitCompleteCallBack = managerExitCallBack;
		_manager.State = eGUI_ITEMS_MANAGER_STATE.Exiting;
	}	
	
	
	private void managerExitCallBack()
	{
		Destroy(this.gameObject);
	}
}
