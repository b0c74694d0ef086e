/*
 * Runs the bonus spin-wheel screen. Start registers a coin text with the GUI handler and sets up
 * the Spin and Back tab buttons from saved spin data. When the entry animation ends, it creates a
 * daily bonus handler that points back at this manager. A spin turns off both buttons and input,
 * then asks DailyBonusHandler.mInstance to spin, and EnableSpinButton turns them back on. Closing
 * moves to the Exiting state, and the exit callback removes the coin text and destroys the handler
 * and this object.
 */
using UnityEngine;

public class BonusScreenGUIItemsmanager : GUIItemsManager 
{
	public	GameObject	_DailyBonusHandlerPrefab;
	
	private GameObject mgDailyBonusHandlerRef;
	public	GameObject	_CoinText;
	
	public	GUIText		_RaminingSpins;
	public	GUIText		_TimerCount;
	public 	GUIText		_CollectedCoins;
	
	/// <summary>
	/// Cleared while a spin runs and set again by EnableSpinButton; OnBackButton does nothing while
	/// it is false.
	/// </summary>
	private 	bool				mbCanClose = true;
	private		GameManager			sGameManager;
	
	private GUIItemsManager _manager;
		
	private void Start()
	{
		Init();
		sGameManager = GameManager.instance;
		sGameManager._sGUIHandler.addCoinTextsObjects(_CoinText);
		
		setAsTabButton("SpinButton");
		setAsTabButton("BackButton");
		_RaminingSpins.text = "Remaining\nSpins :" + PlayerPrefs.GetInt("RemainingSpins");
		// Tab 0 is Spin; the flag is true when the saved ISBonusSpinsActive is 0, the same value
		// DisableSpinButton passes.
		setTabButtonActive(0, (PlayerPrefs.GetInt("ISBonusSpinsActive") == 0 ));		
		ExternalInterfaceHandler.Instance.SendRequest(
			eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads,
			string.Empty, 
			null
		);
		ExternalInterfaceHandler.Instance.SendRequest(
			eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen,
			"Spin Wheel Screen", 
			null
		);
	}
	
	public override void OnSelectedEvent (GUIItem item)
	{	
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
		{
			if(item.name == "BackButton")
			{
				// When a not-enough-coins bonus camera clone exists, input goes back to the level
				// loading sub screen and that camera is destroyed; otherwise the ordinary
				// closeBonusScreen runs.
				if(GameObject.Find("BonusCameraNotEnoughCoin(Clone)") != null)
				{
					GameObject.Find("LevelLoadingSubScreenManager(Clone)").GetComponent<ScreenManager>().EnableInput();
					sGameManager._sGUIHandler.closeBonusScreenFromBonus();
					Destroy(GameObject.Find("BonusCameraNotEnoughCoin(Clone)"));
				}
				else if(GameObject.Find("BonusCameraNotEnoughCoin(Clone)") == null)
				{
					sGameManager._sGUIHandler.closeBonusScreen();
				}					
				closeScreen();
			}	
			else if(item.name == "SpinButton")
			{
				spinCall();
				SoundManager.Instance.PlaySFX("SpinWheel");
			}
		}
	}		
	public override void OnEntryAnimationCompleted()
	{
		mgDailyBonusHandlerRef = Instantiate(_DailyBonusHandlerPrefab) as GameObject;
		mgDailyBonusHandlerRef.GetComponent<DailyBonusHandler>()._BonusScreenGUIItemsmanager = this;
	}
	public void EnableSpinButton()
	{
		// Spin is turned back on only while saved spins remain; with 0 left it keeps the state
		// DisableSpinButton gave it, while Back is always restored.
		if(PlayerPrefs.GetInt("RemainingSpins") != 0)
		{
			setTabButtonActive(0, false);
		}
		setTabButtonActive(1, false);
		mbCanClose = true;
		
		_screenManager.EnableInput();
	}
	public void DisableSpinButton()
	{
		setTabButtonActive(0, true);
		setTabButtonActive(1, true);
		mbCanClose = false;
		_screenManager.DisableInput();
	}
	
	
	private void spinCall()
	{				
		DisableSpinButton();
		DailyBonusHandler.mInstance.spinSelected();
	}
		
	private void closeScreen()
	{
		_manager = this.GetComponent<BonusScreenGUIItemsmanager>();
		// The callback is attached before the state switch so it is in place when the exit
		// completes.
		_manager.onExitCompleteCallBack = new GUIItemsManager.actionComplete(managerExitCallBack);
		_manager.State = eGUI_ITEMS_MANAGER_STATE.Exiting;
	}
	
	private void  managerExitCallBack()
	{
		sGameManager._sGUIHandler.removeCoinTextsObjects(_CoinText);
		Destroy(mgDailyBonusHandlerRef);
		Destroy(this.gameObject);
	}
	
	public override void OnBackButton()
	{
		if(mbCanClose)
		{	
			if(GameObject.Find("BonusCameraNotEnoughCoin(Clone)") != null)
			{
				GameObject.Find("LevelLoadingSubScreenManager(Clone)").GetComponent<ScreenManager>().EnableInput();
				sGameManager._sGUIHandler.closeBonusScreenFromBonus();
				Destroy(GameObject.Find("BonusCameraNotEnoughCoin(Clone)"));
			}
			else if(GameObject.Find("BonusCameraNotEnoughCoin(Clone)") == null)
			{
				sGameManager._sGUIHandler.closeBonusScreen();
			}
			closeScreen();
		}
	}
}
