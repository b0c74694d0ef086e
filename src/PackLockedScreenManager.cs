/*
 * Fills the locked-pack screen from GUIHandler._PackDetails, using the overall pack index 0..8
 * that LevelSelScreenManager stored in _LoadedPackForLockingState, and lets the player buy that
 * pack with coins. A purchase deducts the pack's coin cost and sends an analytics event naming the
 * country and the pack. Main-screen input is re-enabled when the entry animation ends, and the
 * coin text stays registered with GUIHandler until the exit animation ends.
 */
using UnityEngine;

public class PackLockedScreenManager : GUIItemsManager {

	public GameObject _CoinText;
	public GUIText _PackRequirementText, _PackProgressText, _CoinRequirementText;
	private GameManager sGameManager;
	private GUIHandler sGUIHandler;
	
		
	void Start () 
	{
		Init();
		
		sGameManager = GameManager.instance;
		sGUIHandler = sGameManager._sGUIHandler;
		
		sGUIHandler.addCoinTextsObjects(_CoinText);
		
		setAllTexts();
	}
	void setAllTexts()
	{
		// Only the second and third pack of a country (indexes 1, 2, 4, 5, 7, 8) get a requirement
		// line, and it names the previous pack of the same country.
		switch(sGUIHandler._LoadedPackForLockingState)
		{
			case(1):
			_PackRequirementText.text = "Requires " + sGUIHandler._PackDetails[sGUIHandler._LoadedPackForLockingState]._StarsNeededInPrevLevel + " Stars in Pack1";
			break;
			case(2):
			_PackRequirementText.text = "Requires " + sGUIHandler._PackDetails[sGUIHandler._LoadedPackForLockingState]._StarsNeededInPrevLevel + " Stars in Pack2";
			break;
			case(4):
			_PackRequirementText.text = "Requires " + sGUIHandler._PackDetails[sGUIHandler._LoadedPackForLockingState]._StarsNeededInPrevLevel + " Stars in Pack1";
			break;
			case(5):
			_PackRequirementText.text = "Requires " + sGUIHandler._PackDetails[sGUIHandler._LoadedPackForLockingState]._StarsNeededInPrevLevel + " Stars in Pack2";
			break;
			case(7):
			_PackRequirementText.text = "Requires " + sGUIHandler._PackDetails[sGUIHandler._LoadedPackForLockingState]._StarsNeededInPrevLevel + " Stars in Pack1";
			break;
			case(8):
			_PackRequirementText.text = "Requires " + sGUIHandler._PackDetails[sGUIHandler._LoadedPackForLockingState]._StarsNeededInPrevLevel + " Stars in Pack2";
			break;
		}
		// Reads the stars earned in the previous pack, at index minus 1, and appends that number
		// to the label's existing text; the coin cost is appended the same way.
		_PackProgressText.text = _PackProgressText.text + string.Empty + sGUIHandler._PackDetails[sGUIHandler._LoadedPackForLockingState - 1]._StarsObtaineedInCurrentLevel;
		_CoinRequirementText.text = _CoinRequirementText.text + string.Empty + sGUIHandler._PackDetails[sGUIHandler._LoadedPackForLockingState]._CoinsRequiredForUnlocking;
	}
	public override void OnSelectedEvent (GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
		{
			if(item.name == "UnlockButton")
				BuyPack();
		}	
	}
	public override void OnEntryAnimationCompleted ()
	{
		sGUIHandler._MainScreenManager.EnableInput();
	}
	public override void OnExitAnimationCompleted ()
	{
		sGUIHandler.removeCoinTextsObjects(_CoinText);
	}
	private void BuyPack()
	{
		// A balance equal to the cost is enough; GUIHandler.BuyPack runs before the coins are
		// subtracted.
		if(sGameManager.scrPlayerManager.GetTotalCoinStatus() >= sGUIHandler._PackDetails[sGUIHandler._LoadedPackForLockingState]._CoinsRequiredForUnlocking)
		{
			sGUIHandler.BuyPack();
			sGameManager.scrPlayerManager.SetTotalCoinStatus(eOperation.Substract, sGUIHandler._PackDetails[sGUIHandler._LoadedPackForLockingState]._CoinsRequiredForUnlocking);
			
			SendFlurry();
			
		}
		else
			sGUIHandler.ShowLessCoinsEffect();
	}
	private void SendFlurry()
	{
		string sUnlocked = "Unlocked";
		string sCountry;
		switch(sGameManager._eCOUNTRY)
		{
			case (COUNTRY.SA):
				sCountry = "SouthAfrica";
				break;
			case (COUNTRY.WI):
				sCountry = "WestIndies";
				break;
			case (COUNTRY.IND):
				sCountry = "India";
				break;		
			default:
				sCountry = "MissingEnvironmentIndex";
				break;
		}
		string sPack = string.Empty;
		// The overall index modulo 3 gives the pack within its country: 0, 3 and 6 give Pack1, and
		// so on.
		switch(sGUIHandler._LoadedPackForLockingState)
		{
			case 0:
				sPack = "Pack1";
			break;
			case 1:
				sPack = "Pack2";
			break;
			case 2:
				sPack = "Pack3";
			break;
			case 3:
				sPack = "Pack1";
			break;
			case 4:
				sPack = "Pack2";
			break;
			case 5:
				sPack = "Pack3";
			break;
			case 6:
				sPack = "Pack1";
			break;
			case 7:
				sPack = "Pack2";
			break;
			case 8:
				sPack = "Pack3";
			break;
		}
		string sFinalEvent = sUnlocked + "_" + sCountry + "_" + sPack;
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, sFinalEvent, null);
	}
}
