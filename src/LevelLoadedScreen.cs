/*
 * Builds the pre-game screen. It shows the level objective, reveals the instruction image on level
 * 1, and after 1.5 seconds swaps the loading text for the Start button. From then on, the first
 * touch release anywhere sets GameStart, loads the time-attack HUD and removes the tutorial arrow.
 */
using UnityEngine;
using System.Collections;

public class LevelLoadedScreen : GUIItemsManager {

	public string TapText;
	
	private Transform StartButton;
	private Transform LoadingText;
	
	private GameManager _sGameManager;
	private GUIHandler 	_sGUIHANDLER;
	private InputHandler sInputHandler;
	private bool mbIsClicked;
	
	public GameObject InstructionImage;
	
	public GameObject InstructionAlphaImage;
	void Start ()
	{
		Init();
		_sGameManager = GameManager.instance;
		_sGUIHANDLER = GameManager.instance._sGUIHandler;
		sInputHandler = GameManager.instance.GetComponent<InputHandler>();
		if(_sGUIHANDLER.LevelIndexStatus ==1)
		{
			InstructionImage.SetActive(true);
		}
		// The coroutine starts before StartButton and LoadingText are looked up; this works
		// because its first step waits 1.5 seconds before touching them.
		StartCoroutine(EnableButton());
		StartButton = transform.Find("StartButton");
		LoadingText = transform.Find("Loading Text");
		transform.Find("Objective Text").guiText.text = _sGameManager._sGUIHandler.getObjectiveInLevelLoadingScreen();
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads,string.Empty,null);
	}
	
	System.Collections.IEnumerator EnableButton()
	{
		yield return new WaitForSeconds(1.5f);
		StartButton.gameObject.SetActive(true);
		LoadingText	.gameObject.SetActive(false);
		_sGameManager.checkForFps();
	}
	
	public override void OnSelectedEvent(GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager !=null)
		{
			if (item.name == "StartButton")
			{
			}
		}
	}
	
	void Update()
	{
		// mbIsClicked lets only the first qualifying touch close the screen.
		if(sInputHandler.isTouchEnded() && StartButton.gameObject.activeSelf && !mbIsClicked){
				mbIsClicked = true;
				CloseThisScreen();
			}
	}
	
	void CloseThisScreen()
	{
		_sGameManager.UpdaatingGameStates(eGameStates.GameStart);
		_screenManager.LoadScreen("TimeAttackHUDScreen");
		_sGUIHANDLER.destroyTutorialArrow();
	}
}
