/*
 * The pause menu. Start registers the coin text object with the GUIHandler, fills in the objective
 * line, and reports the screen to analytics. Resume, Restart and Quit each pass a matching game
 * state to the GameManager, and the back button also resumes. A full-screen ad is requested once
 * the entry animation ends. The coin text is unregistered when the exit animation completes,
 * pairing the registration made in Start.
 */
using UnityEngine;

public class PauseScreenManager : GUIItemsManager
{
	public	GameObject	_CoinText;
	
	
	private GUIHandler sGUIHandler;
	private GameManager	_sGameManager;
	// Use this for initialization
	void Start ()
	{
		Init();


		_sGameManager = GameManager.instance;
		sGUIHandler = _sGameManager._sGUIHandler;
		
		sGUIHandler.addCoinTextsObjects(_CoinText);
		
		
		// A direct child named "ObjectiveText" is required; if it is missing, Transform.Find
		// returns null and this line throws.
		transform.Find("ObjectiveText").guiText.text = sGUIHandler.getObjectiveInPauseScreen();
		
	
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen,
                                                      "Pause Screen" ,
                                                      null);

	}
	
	public override void OnSelectedEvent (GUIItem item)
	{
		if (meState != eGUI_ITEMS_MANAGER_STATE.Settled || _screenManager == null)
			return;
		
		if(item.name == "ResumeButton" )
		{
			_sGameManager.UpdaatingGameStates(eGameStates.GameResume);
		}
		else if(item.name == "RestartButton")
		{
			_sGameManager.UpdaatingGameStates(eGameStates.GameReplay);			
		}
		else if(item.name == "QuitButton")
		{
			_sGameManager.UpdaatingGameStates(eGameStates.GameQuit);			
		}
		
	}

	public override void OnEntryAnimationCompleted ( )
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads,
                                                       string.Empty ,
                                                       null);
	}
	
	
	public override void OnExitAnimationCompleted ( )
	{
		sGUIHandler.removeCoinTextsObjects(_CoinText);
	}
	
	public override void OnBackButton ()
	{
		_sGameManager.UpdaatingGameStates(eGameStates.GameResume);
	}

}
