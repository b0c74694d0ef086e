/*
 * Country picker for time mode. Start shows the total available time in every TimeTexts label. A
 * settled selection stores the matching country, if any, then closes this screen and starts
 * time-mode play.
 */
using UnityEngine;

public class TimeModeScrollScreenManager : ScrollAndPaging {
	public float TimeAvailable;
	GameManager _sGameManager;
	public GUIText[] TimeTexts;
	// Use this for initialization
	void Start () {
		InitScroll();
		_sGameManager = GameManager.instance;
		TimeAvailable = _sGameManager._TimeModeController.TotalTimeAvailable;
		for(int i = 0;i< TimeTexts.Length;i++){
		TimeTexts[i].text = string.Empty + TimeAvailable;
		}
	}
	public override void OnSelectedEvent(GUIItem item)
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
		{
			if(item.name == "WestIndiesButton")
			{
				_sGameManager._eCOUNTRY = COUNTRY.WI;
			}else if(item.name == "SouthAfricaButton")
			{
				_sGameManager._eCOUNTRY = COUNTRY.SA;
			}else if(item.name == "IndiaButton")
			{
				_sGameManager._eCOUNTRY = COUNTRY.IND;
			}
			// Runs for any selected item, so an unrecognised name keeps the previous country.
			closeThisScreen();
		}
	}
	
	void closeThisScreen()
	{
		_screenManager.closeScreenManager();
		_sGameManager._sGUIHandler.LoadTimeGamePlay();
	}
}
