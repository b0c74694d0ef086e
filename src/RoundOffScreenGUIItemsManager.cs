using UnityEngine;

/// <summary>
/// End-of-round screen. It restores main screen input when it exits.
/// </summary>
public class RoundOffScreenGUIItemsManager : GUIItemsManager {

	//sGemeManagerScript holds all Game related properties in this class
	private GameManager	sGameManager;
	public  GUIItemText RoundCompletionText;
	
	
	// Use this for initialization
	void Start () 
	{
		Init();
		sGameManager = GameManager.instance;
		
		// A false flag shows success and a true flag shows failure.
		if(!sGameManager.BoolLevelAchievedChecked)
			RoundCompletionText.guiText.text = "ROUND SUCCESSFULLY COMPLETED";
		else if (sGameManager.BoolLevelAchievedChecked)
			RoundCompletionText.guiText.text = "ROUND FAILED";
		
	}
	
	public override void OnEntryAnimationCompleted ( )
	{
		
	}
	
		
	public override void OnExitAnimationCompleted ( )
	{
		//Enable input
		sGameManager._sGUIHandler._MainScreenManager.EnableInput();
	}
}
