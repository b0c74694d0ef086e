/*
 * A bat shop page on a scrolling pager. On Start, each name label is filled from the
 * PlayerManager's BatType entry at the same index, and the buy buttons are restyled. A press on
 * "Bat1Button" to "Bat5Button" becomes a zero-based bat index. A locked bat is unlocked and
 * activated only if the player has enough coins, and a purchased bat is simply activated. Each
 * change repaints the buttons from the current bat statuses.
 */
using UnityEngine;

public class BatSubScreenManager : ScrollAndPaging
{
	GameManager  scrGameManager;
	PlayerManager scrPlayerManager;

	public GUIText[] BatName;
	public GUIItemButton[] BuyButton;
 	public Texture2D PurchasedButtonNormalTexture;
	public Texture2D PurchasedButtonActiveTexture;
	public Texture2D ActiveButtonNormalTexture;
	public Texture2D ActiveButtonActiveTexture;
	// Use this for initialization
	void Start ()
	{
		InitScroll();
		
		scrGameManager = GameManager.instance;
		scrPlayerManager = scrGameManager.scrPlayerManager;

		// Labels are paired with BatType entries by position, so BatName must not hold more
		// entries than BatType.
		for(int i=0;i<BatName.Length;i++)
		{
			BatName[i].guiText.text = scrPlayerManager.BatType[i].BatName;
			changeTextureToBatState(i);
		}

	}
	
	public override void OnSelectedEvent (GUIItem item)
	{
		// Presses are ignored while the pager is still moving or animating (not Settled), or when
		// no screen manager is attached.
		if (meState != eGUI_ITEMS_MANAGER_STATE.Settled || _screenManager == null)
			return;
			
		// Button names map to zero-based indices, so "Bat3Button" selects BatType[2].
		if(item.name == "Bat1Button" )
		{
			BatButtonEvent(0);
		}
		else if(item.name == "Bat2Button")
		{
			BatButtonEvent(1);			
		}
		else if(item.name == "Bat3Button")
		{
			BatButtonEvent(2);			
		}
		else if(item.name == "Bat4Button")
		{
			BatButtonEvent(3);			
		}
		else if(item.name == "Bat5Button")
		{
			BatButtonEvent(4);			
		}
	}
	
	private void BatButtonEvent(int index)
	{
		// A locked bat is bought only when the coin total covers its price: 500 coins against a
		// price of 600 does nothing. Active bats match neither branch and are left as they are.
		if(scrPlayerManager.BatType [index].eStatusType == eStatus.locked)
		{
			if(scrPlayerManager.GetTotalCoinStatus() >= scrPlayerManager.BatType[index].PurchasedCoinRequired)
			{
				scrPlayerManager.ActivateAndUnlockBat(scrPlayerManager.BatType[index].BatName);
				changeTextureToBatState(index);
			}
		}
		else if(scrPlayerManager.BatType[index].eStatusType == eStatus.Purchased)
		{
			scrPlayerManager.ActivateAndUnlockBat(scrPlayerManager.BatType[index].BatName);
			changeTextureToBatState(index);	
		}
	}
	
	
	
	private void changeTextureToBatState( int Index)
	{
		// Every bat is restyled, not just the one at Index. Locked bats keep their current
		// texture. BuyButton needs an entry for each BatType entry.
		for(int i=0;i<scrPlayerManager.BatType.Length;i++)
		{
			if(scrPlayerManager.BatType[i].eStatusType == eStatus.Purchased)
			{
				BuyButton[i].guiTexture.texture = PurchasedButtonNormalTexture;
				BuyButton[i]._texNormalState = PurchasedButtonNormalTexture;
				BuyButton[i]._texSelectedState = PurchasedButtonActiveTexture;
				BuyButton[i]._texHoverState = PurchasedButtonActiveTexture;
			}
			
			else if(scrPlayerManager.BatType[i].eStatusType == eStatus.Active)
			{
				BuyButton[i].guiTexture.texture = ActiveButtonNormalTexture;
				BuyButton[i]._texNormalState = ActiveButtonNormalTexture;
				BuyButton[i]._texSelectedState = ActiveButtonActiveTexture;
				BuyButton[i]._texHoverState = ActiveButtonActiveTexture;
			}
		}
	}
}
