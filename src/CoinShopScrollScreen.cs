/*
 * Sells coin packs. Each of the seven Coin1BG to Coin7BG items sends an in-app consumable request
 * with its pack number as a string. InAppCallBack then adds the matching coins through the player
 * manager when the result is "true". Each successful purchase also sends an analytics event, sets
 * the saved Cricket flag and hides the shop's remove-ads text the first time, and refreshes the
 * coin status.
 */
using UnityEngine;

public class CoinShopScrollScreen : ScrollAndPaging
{
	private PlayerManager sPlayerManager;
	private GameManager sGameManager;

	private void Start()
	{
		InitScroll();
		sGameManager = GameManager.instance;
		sPlayerManager = sGameManager.scrPlayerManager;
	}		
	public override void OnSelectedEvent (GUIItem item)
	{	
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled  && _screenManager != null)
		{
			if(item.name == "Coin1BG")
			{
				ExternalInterfaceHandler.Instance.SendRequest(
					eEXTERNAL_REQ_TYPE.InAppConsumable,
					"1", 
					InAppCallBack
				);
			}			
			else if(item.name == "Coin2BG")
			{
				ExternalInterfaceHandler.Instance.SendRequest(
						eEXTERNAL_REQ_TYPE.InAppConsumable,
						"2", 
						InAppCallBack
				         );
			}
			else if(item.name == "Coin3BG")
			{
				ExternalInterfaceHandler.Instance.SendRequest(
						eEXTERNAL_REQ_TYPE.InAppConsumable,
						"3", 
						InAppCallBack
				         );
			}
			else if(item.name == "Coin4BG")
			{
				ExternalInterfaceHandler.Instance.SendRequest(
						eEXTERNAL_REQ_TYPE.InAppConsumable,
						"4", 
						InAppCallBack
				         );
			}
			else if(item.name == "Coin5BG")
			{
				ExternalInterfaceHandler.Instance.SendRequest(
						eEXTERNAL_REQ_TYPE.InAppConsumable,
						"5", 
						InAppCallBack
				         );
			}
			else if(item.name == "Coin6BG")
			{
				ExternalInterfaceHandler.Instance.SendRequest(
						eEXTERNAL_REQ_TYPE.InAppConsumable,
						"6", 
						InAppCallBack
				         );
			}
			else if(item.name == "Coin7BG")
			{
				ExternalInterfaceHandler.Instance.SendRequest(
						eEXTERNAL_REQ_TYPE.InAppConsumable,
						"7", 
						InAppCallBack
				         );
			}
			// Runs for any selected item right after the request, before any result; the callback
			// refreshes again once coins are added.
			sGameManager._sGUIHandler.CheckCoinStatus();
		}
	}

	/// <summary>
	/// Only the exact string "true" counts as success; any other result, including null, adds
	/// nothing. An unknown pack number still sends an event but adds no coins.
	/// </summary>
	public void InAppCallBack(eEXTERNAL_REQ_TYPE reqType, string strData, string result )
	{	
		if(result == "true")
		{			
			if(reqType == eEXTERNAL_REQ_TYPE.InAppConsumable)
			{		
				SendFlurry(strData);
				switch(strData)
				{
				case "1":
					// Pack "1" adds 1000 coins; amounts rise through 3000, 5000, 7000, 9000 and
					// 11000 to 15000 for pack "7".
					sPlayerManager.SetTotalCoinStatus(eOperation.Add, 1000);
					break;	
				case "2":
					sPlayerManager.SetTotalCoinStatus(eOperation.Add, 3000);
					break;
				case "3":
					sPlayerManager.SetTotalCoinStatus(eOperation.Add, 5000);
					break;
				case "4":
					sPlayerManager.SetTotalCoinStatus(eOperation.Add, 7000);
					break;
				case "5":
					sPlayerManager.SetTotalCoinStatus(eOperation.Add, 9000);
					break;
				case "6":
					sPlayerManager.SetTotalCoinStatus(eOperation.Add, 11000);
					break;
				case "7":
					sPlayerManager.SetTotalCoinStatus(eOperation.Add, 15000);
					break;
				default:
					break;
				}
				// Cricket works as a one-time flag: the first successful purchase saves 1 and
				// ShopScreenManager.instance hides its remove-ads text; ShopScreenManager.Start
				// also hides it while the flag is 1.
				if(PlayerPrefs.GetInt("Cricket") !=1)
				{
					PlayerPrefs.SetInt("Cricket",1);
					ShopScreenManager.instance.ActivatedeactiaveRemoveAds();
				}
				sGameManager._sGUIHandler.CheckCoinStatus();
			}
			else if ( reqType == eEXTERNAL_REQ_TYPE.InAppNonConsumable)
			{
				// Non-consumable results are matched, but no case changes any state.
				switch(strData)
				{
				case "0":
					break;
				}
			}
		}
	}

	void SendFlurry(string strData){
		string Action;
		string Base = "Coins";
		Action="IAP";
		string strEventKey,strEventValue;
		// The default case reuses pack 1's values, so an unknown pack is reported as a 1000 and
		// 0.99 event.
		switch(strData)
		{
		case "1":
			strEventKey = "1000";
			strEventValue = "0.99";
			break;	
		case "2":
			strEventKey = "3000";
			strEventValue = "1.99";
			break;
		case "3":
			strEventKey = "5000";
			strEventValue = "2.99";
			break;
		case "4":
			strEventKey = "7000";
			strEventValue = "3.99";
			break;
		case "5":
			strEventKey = "9000";
			strEventValue = "4.99";
			break;
		case "6":
			strEventKey = "11000";
			strEventValue = "5.99";
			break;
		case "7":
			strEventKey = "15000";
			strEventValue = "6.99";
			break;
		default:
			strEventKey = "1000";
			strEventValue = "0.99";
			break;
		}
		
		// For pack "3" this gives "IAP_Coins_5000_2.99".
		string strData_ = Action+"_"+Base+"_"+strEventKey+"_"+strEventValue;
		ExternalInterfaceHandler.Instance.SendRequest(
			eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,
			strData_, 
			null
		);
	}
}
