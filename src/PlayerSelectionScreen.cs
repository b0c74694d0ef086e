/*
 * Serves both the player and the bat selection sub screens. Start picks the mode from the clone's
 * object name and takes curIndex from the player manager's current player or bat index. Previous
 * and Next move curIndex within the array bounds, then refresh the buy button textures and the
 * shown texture, price and name. The buy button buys a locked item when total coins cover its
 * price: it subtracts the coins, unlocks and activates the item, and sends an analytics event. It
 * activates an already purchased item, and does nothing for an active one.
 */
using UnityEngine;

public class PlayerSelectionScreen : GUIItemsManager
{

	private PlayerManager sPlayerManager;
	private GameManager sGameManager;
	
	private Transform mtBatsmenTransform;
	private Transform mtBatTransform;
	
	/// <summary>
	/// Index into Playertype or BatType, whichever this instance shows; Start sets it from
	/// _CurPlayerIndex or _CurBatIndex.
	/// </summary>
	private int curIndex;
		
	/// <summary>
	/// Its normal, selected and hover textures are replaced whenever the item status is checked.
	/// </summary>
	public GUIItemButton BuyButton;
	public GameObject CoinValueObj;
	public GameObject CoinValueBGObj;
	
	public GUIText _PropText;
	public GUIText _ScoreBonusText;
	
	public Texture2D PurchasedButtonNormalTexture;
	public Texture2D PurchasedButtonActiveTexture;		
	
	public Texture2D ActiveButtonNormalTexture;
	public Texture2D ActiveButtonActiveTexture;
	
	public Texture2D LockedButtonNormalTexture;
	public Texture2D LockedButtonActiveTexture;
	
	/// <summary>
	/// The shop's tip text, hidden in Start and shown again by OnExitAnimationCompleted.
	/// </summary>
	private GameObject mgTipText;
	
	private void Start()
	{
		Init();
		sGameManager = GameManager.instance;
		sPlayerManager = sGameManager.scrPlayerManager;
		mgTipText = sGameManager._sGUIHandler.sShopScreenManager._TipText;
		mgTipText.SetActive(false);
		mtBatsmenTransform = sGameManager._sGUIHandler._BatsMenTransfrom;
		mtBatTransform = sGameManager._sGUIHandler._BatTransfrom;
		// A name matching neither clone leaves curIndex at 0 and shows nothing until a button is
		// pressed.
		if(transform.name == "PlayerSelectionSubScreen(Clone)")
		{
			curIndex = sPlayerManager._CurPlayerIndex;
			changePlayerParameters();
			CheckButtonPlayer(curIndex);
		}
		if(transform.name == "BatsSelectionSubScreen(Clone)")
		{
			curIndex = sPlayerManager._CurBatIndex;
			changeBatParameters();
			ChekButtonBat(curIndex);
		}
	}
	
	public override void OnSelectedEvent (GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled  && _screenManager != null)
		{
			if(item.name == "PrevPlayerButton")
			{
				changePlayer(-1);
			}
			else if(item.name == "NextPlayerButton")
			{
				changePlayer(1);
			}				
			else if(item.name == "PrevBatButton")
			{
				changeBat(-1);
			}	
			else if(item.name == "NextBatButton")
			{
				changeBat(1);
			}
			else if(item.name == "BackFromBat")
			{
				mtBatsmenTransform.parent.GetComponent<PlayerAnimControll>().selectedNothing(2);
			}
			else if(item.name == "BackFromPlayer")
			{
				mtBatsmenTransform.parent.GetComponent<PlayerAnimControll>().selectedNothing(1);				
			}
			else if(item.name == "BuyPlayerButton")
			{
				PlayerButtonEvent(curIndex);
			}
			else if(item.name == "BuyBatButton")
			{
				BatButtonEvent(curIndex);
			}			
		}
	}
			
	private void PlayerButtonEvent(int index)
	{
		// With 1200 coins and a price of 1000, 1000 is subtracted, leaving 200, before unlocking;
		// with 900 coins only the less-coins effect plays. A price equal to the coins also
		// succeeds, because the check is >=.
		if(sPlayerManager.Playertype[index].eStatusType == eStatus.locked )
		{
			if(sPlayerManager.GetTotalCoinStatus() >= sPlayerManager.Playertype[index].PurchasedCoinRequired)
			{
				sPlayerManager.SetTotalCoinStatus(eOperation.Substract,sPlayerManager.Playertype[index].PurchasedCoinRequired);
				sPlayerManager.ActivateAndUnlockPlayer(sPlayerManager.Playertype[index].PlayerName);
				CheckButtonPlayer(index);	
				SendFlurry("Player",index);
			}
			else
			{
				sGameManager._sGUIHandler.ShowLessCoinsEffect();
			}
		}
		else if(sPlayerManager.Playertype[index].eStatusType == eStatus.Purchased)
		{
			sPlayerManager.ActivateAndUnlockPlayer(sPlayerManager.Playertype[index].PlayerName);
			CheckButtonPlayer(index);
		}		
	}
	
	private void BatButtonEvent(int index)
	{
		if(sPlayerManager.BatType[index].eStatusType == eStatus.locked )
		{
			if(sPlayerManager.GetTotalCoinStatus() >= sPlayerManager.BatType[index].PurchasedCoinRequired)
			{
				sPlayerManager.SetTotalCoinStatus(eOperation.Substract,sPlayerManager.BatType[index].PurchasedCoinRequired);
				sPlayerManager.ActivateAndUnlockBat(sPlayerManager.BatType[index].BatName);
				ChekButtonBat(index);
				SendFlurry("Bat",index);
			}
			else
			{
				sGameManager._sGUIHandler.ShowLessCoinsEffect();
			}
		}
		else if(sPlayerManager.BatType[index].eStatusType == eStatus.Purchased)
		{
			sPlayerManager.ActivateAndUnlockBat(sPlayerManager.BatType[index].BatName);
			ChekButtonBat(index);
		}		
	}
	
	
	
	/// <summary>
	/// Previous at 0 and Next at the last entry leave the index unchanged, but the button and
	/// display still refresh; for a 4-entry array curIndex stays in 0 to 3.
	/// </summary>
	private void changePlayer(int dir)
	{	
		if(dir == -1 && curIndex !=0)
		{
			curIndex--;
		}
		else if(dir == 1 && curIndex < sPlayerManager.Playertype.Length - 1)
		{
			curIndex++;
		}
		CheckButtonPlayer(curIndex);
		changePlayerParameters();
	}
	private void changePlayerParameters()
	{
		mtBatsmenTransform.renderer.material.mainTexture = sPlayerManager.Playertype[curIndex].PlayerTexture;
		CoinValueObj.guiText.text = "" + (sPlayerManager.Playertype[curIndex].PurchasedCoinRequired);	
		_PropText.text = sPlayerManager.Playertype[curIndex].PlayerName;
	}
	/// <summary>
	/// The parameter hides the field of the same name. The status picks a texture set, and the
	/// price label and its background show only for locked items; any other status leaves the
	/// button as it was.
	/// </summary>
	private void CheckButtonPlayer(int curIndex)
	{			
		if(sPlayerManager.Playertype[curIndex].eStatusType == eStatus.Active  )
		{
			BuyButton.guiTexture.texture = ActiveButtonNormalTexture;
			BuyButton._texNormalState = ActiveButtonNormalTexture;
			BuyButton._texSelectedState =  ActiveButtonActiveTexture;
			BuyButton._texHoverState = ActiveButtonActiveTexture;
			CoinValueObj.SetActive(false);
			CoinValueBGObj.SetActive(false);
		}
		else if (sPlayerManager.Playertype[curIndex].eStatusType == eStatus.Purchased )
		{
			BuyButton.guiTexture.texture = PurchasedButtonNormalTexture;
			BuyButton._texNormalState = PurchasedButtonNormalTexture;
			BuyButton._texSelectedState = PurchasedButtonActiveTexture;
			BuyButton._texHoverState = PurchasedButtonActiveTexture;
			CoinValueObj.SetActive(false);
			CoinValueBGObj.SetActive(false);
		}
		else if(sPlayerManager.Playertype[curIndex].eStatusType == eStatus.locked )
		{
			BuyButton.guiTexture.texture = LockedButtonNormalTexture;
			BuyButton._texNormalState = LockedButtonNormalTexture;
			BuyButton._texSelectedState = LockedButtonActiveTexture;
			BuyButton._texHoverState = LockedButtonActiveTexture;
			CoinValueObj.SetActive(true);
			CoinValueBGObj.SetActive(true);
		}
	}
	
	/// <summary>
	/// Uses the same bounds rule as changePlayer, applied to BatType's length.
	/// </summary>
	private void changeBat(int dir)
	{	
		if(dir == -1 && curIndex !=0)
		{
			curIndex--;
		}
		else if(dir == 1 && curIndex < sPlayerManager.BatType.Length - 1)
		{
			curIndex++;
		}
		ChekButtonBat(curIndex);
		changeBatParameters();
	}
	
	private void changeBatParameters()
	{
		mtBatTransform.renderer.material.mainTexture = sPlayerManager.BatType[curIndex].BatTexture;
		CoinValueObj.guiText.text = "" + (sPlayerManager.BatType[curIndex].PurchasedCoinRequired);	
		_PropText.text = sPlayerManager.BatType[curIndex].BatName;
		// ScorePercentage 10 shows "10% more score"; 0 shows "No Bonus".
		if(sPlayerManager.BatType[curIndex].ScorePercentage != 0)
		{
			_ScoreBonusText.text = sPlayerManager.BatType[curIndex].ScorePercentage+"% more score";	
		}
		else
		{
			_ScoreBonusText.text = "No Bonus";
		}
	}
	
	/// <summary>
	/// Same texture and price logic as CheckButtonPlayer, applied to BatType.
	/// </summary>
	private void ChekButtonBat(int curIndex)
	{			
		if(sPlayerManager.BatType[curIndex].eStatusType == eStatus.Active  )
		{
			BuyButton.guiTexture.texture = ActiveButtonNormalTexture;
			BuyButton._texNormalState = ActiveButtonNormalTexture;
			BuyButton._texSelectedState =  ActiveButtonActiveTexture;
			BuyButton._texHoverState = ActiveButtonActiveTexture;
			CoinValueObj.SetActive(false);
			CoinValueBGObj.SetActive(false);
		}
		else if (sPlayerManager.BatType[curIndex].eStatusType == eStatus.Purchased )
		{
			BuyButton.guiTexture.texture = PurchasedButtonNormalTexture;
			BuyButton._texNormalState = PurchasedButtonNormalTexture;
			BuyButton._texSelectedState = PurchasedButtonActiveTexture;
			BuyButton._texHoverState = PurchasedButtonActiveTexture;
			CoinValueObj.SetActive(false);
			CoinValueBGObj.SetActive(false);
		}
		else if(sPlayerManager.BatType[curIndex].eStatusType == eStatus.locked )
		{
			BuyButton.guiTexture.texture = LockedButtonNormalTexture;
			BuyButton._texNormalState = LockedButtonNormalTexture;
			BuyButton._texSelectedState = LockedButtonActiveTexture;
			BuyButton._texHoverState = LockedButtonActiveTexture;
			CoinValueObj.SetActive(true);
			CoinValueBGObj.SetActive(true);
		}
	}
	
	public override void OnEntryAnimationCompleted()
	{
		// Input on the main screen manager comes back only once this sub screen has finished
		// entering.
		sGameManager._sGUIHandler._MainScreenManager.EnableInput();	
	}
	
	public override void OnExitAnimationCompleted()
	{
		if(mgTipText != null)
		{
			mgTipText.SetActive(true);
		}
	}
	
	/// <summary>
	/// Sends an event of the form "Unlocked_Player_" plus the item name; any Type other than
	/// "Player" reads the name from BatType.
	/// </summary>
	void SendFlurry(string Type,int index){
		string Action = "Unlocked";
		string strEventKey;
		
		if(Type=="Player"){
			strEventKey = sPlayerManager.Playertype[index].PlayerName;
		}
		else
		{
			strEventKey = sPlayerManager.BatType[index].BatName;
		}
		string strData = Action+"_"+Type+"_"+strEventKey;
		
		ExternalInterfaceHandler.Instance.SendRequest(
			eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,
			strData, 
			null
		);
	}
}
