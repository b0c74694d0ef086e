/*
 * The popup shown when coins run short. Start caches the GUIHandler and reports the screen to
 * Google Analytics. The Store button opens the shop and Free Coins opens the bonus screen. Back
 * starts the exit animation, and when it finishes the callback re-enables the screen manager and
 * destroys the popup. Input counts only once the popup has Settled.
 */
using UnityEngine;

public class NotEnoughCoinScreenGUIItemsmanager : GUIItemsManager {

	GUIItemsManager 	_manager; 
	private GameManager	_sGameManager;
	private GUIHandler  _sGUIHANDLER;
	// Use this for initialization
	void Start () 
	{
		Init();

		_sGameManager = GameManager.instance;
		_sGUIHANDLER = _sGameManager._sGUIHandler;
		
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen,
                                                       "Not Enough Coins Screen" ,
                                                       null);
	}
	
	
	public override void OnSelectedEvent (GUIItem item)
	{
		if (meState != eGUI_ITEMS_MANAGER_STATE.Settled)
			return;
			
		
		if(item.name == "StoreButton")
		{
			OpenStorePopup();
		}
		else if (item.name == "BackButton")
		{
			closeScreen();
		
		}else if (item.name == "FreeCoinButton")
		{
			_sGameManager._sGUIHandler.createBonusScreenFromBonus();
		}
	}
	
	void closeScreen()
	{
		
		_manager = GetComponent<NotEnoughCoinScreenGUIItemsmanager>();
		// The callback is set before the state changes to Exiting, so it is in place when the exit
		// finishes.
		_manager.onExitCompleteCallBack = managerExitCallBack;
		_manager.State = eGUI_ITEMS_MANAGER_STATE.Exiting;
	}	
	
	
	private void managerExitCallBack()
	{
		_sGUIHANDLER.EnableScreenManager();
		
		Destroy(this.gameObject);
	}
	
	
	
  	private void OpenStorePopup()
  	{
 		_sGUIHANDLER.LoadShopFromNotEnoughCoinsPopUp();
  	}
}
