/*
 * Runs the shop screen. Start registers its coin text and itself with the GUI handler, and sets
 * the static instance. It turns off input on a stored screen manager when the shop came from the
 * not-enough-coins path, and hides the remove-ads text when the saved Cricket flag is 1. After
 * entry it creates the shop player and two sub screens. Closing removes these, then either loads
 * MainScreen or exits, and the exit callback turns the GUI handler's screen manager back on.
 */
using UnityEngine;

public class ShopScreenManager : GUIItemsManager 
{
	public		GameObject	_PlayerForShop;
	private 	GameObject	mgPlayerRef;
	public		GameObject	_ShopSubScreenManager;
	private		GameObject	mgshopSubScreenRef;
	public		GameObject	_CustomizationSubScreen;
	private		GameObject	_CustomizationScreenRef;
	
	public 	GameObject _CoinText;
	public	GameObject _TipText;
	public	GameObject	RemoveAdsText;
	
	private	GameManager sGameManager;
	private GUIHandler sGUIHandler;
	
	private ScreenManager sScreenManagerToDisable;
	
	private GUIItemsManager _manager;
	
	/// <summary>
	/// Set in Start and used by CoinShopScrollScreen after a purchase to hide the remove-ads text.
	/// </summary>
	public static ShopScreenManager instance;
	
	private void Start()
	{
		Init();
		sGameManager = GameManager.instance;
		sGUIHandler = sGameManager._sGUIHandler;
		sGUIHandler.addCoinTextsObjects(_CoinText);
		sGUIHandler.sShopScreenManager = this;
		if(sGUIHandler._ShopCalledScreen == eShopCalledScreen.NotEnoughCoins)
		{
			sScreenManagerToDisable = sGUIHandler.readScreenManagerToDisable();
			sScreenManagerToDisable.DisableInput();
		}		
		instance = this;	
		if(PlayerPrefs.GetInt("Cricket")==1)
		{
			ActivatedeactiaveRemoveAds();
		}	
		ExternalInterfaceHandler.Instance.SendRequest(
			eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads,
		    string.Empty,
			null
		);
		ExternalInterfaceHandler.Instance.SendRequest(
			eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen,
			"Store Screen",
			null
		);
	}
	
	public override void OnEntryAnimationCompleted()
	{
		mgPlayerRef = Instantiate(_PlayerForShop) as GameObject;
		mgshopSubScreenRef = Instantiate(_ShopSubScreenManager)as GameObject;
		_CustomizationScreenRef = Instantiate(_CustomizationSubScreen)as GameObject;
		sGUIHandler._PlayerCustomizationSubScreenManager = _CustomizationScreenRef.GetComponent<ScreenManager>();
	}
	
	public override void OnSelectedEvent (GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled  && _screenManager != null)
		{
			if(item.name == "BackButton")	{	closeShop();		}
		}
	}
	
	private void closeShop()
	{
		sGUIHandler.removeCoinTextsObjects(_CoinText);
		// The shop player's child at index 1 must carry PlayerAnimControll, or this call fails.
		mgPlayerRef.transform.GetChild(1).GetComponent<PlayerAnimControll>().destroyInShop();
		mgshopSubScreenRef.GetComponent<ScreenManager>().closeScreenManager();
		_CustomizationScreenRef.GetComponent<ScreenManager>().closeScreenManager();
		// Only a MainMenu origin reloads MainScreen; every other origin exits in place, and
		// managerExitCallBack then turns the GUI handler's screen manager back on.
		if(sGUIHandler._ShopCalledScreen == eShopCalledScreen.MainMenu)
		{			
			_screenManager.LoadScreen("MainScreen");
		}
		else
		{
			CloseThisScreen();	
		}		
	}
	
	private void CloseThisScreen()
	{
		_manager 						= this.GetComponent<ShopScreenManager>();
		_manager.onExitCompleteCallBack = new GUIItemsManager.actionComplete(managerExitCallBack);
		_manager.State = eGUI_ITEMS_MANAGER_STATE.Exiting;
	}
	
	public void ActivatedeactiaveRemoveAds()
	{
		RemoveAdsText.SetActive(false);
	}
	
	private void  managerExitCallBack()
	{
		sGUIHandler.EnableScreenManager();
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// The back key closes the shop with no Settled check, unlike OnSelectedEvent.
	/// </summary>
	public override void OnBackButton (){closeShop();}
}
