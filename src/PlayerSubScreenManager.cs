/*
 * Store tab that lists players by name and lets the user unlock or select one. Start copies each
 * player's name from the PlayerManager into PlayerName and paints the buy buttons. A tap on
 * PlayerNButton goes to PlayerButtonEvent with index N-1, and after a status change every button
 * is repainted from the PlayerManager's statuses. PlayerName, BuyButton and Playertype are matched
 * by index.
 */
using UnityEngine;

public class PlayerSubScreenManager : ScrollAndPaging {

	GameManager scrGameManager;
	PlayerManager scrPlayerManager;
	public GUIText []PlayerName;
	public GUIItemButton []BuyButton;
	public Texture2D PurchasedButtonNormalTexture;
	public Texture2D PurchasedButtonActiveTexture;
	public Texture2D ActiveButtonNormalTexture;
	public Texture2D ActiveButtonActiveTexture;
	void Start () {
		InitScroll();
		scrGameManager = GameManager.instance;
		scrPlayerManager = scrGameManager.scrPlayerManager;
		// The loop runs over PlayerName, so PlayerName must not be longer than Playertype.
		for(int i = 0;i < PlayerName.Length;i++){
			PlayerName[i].guiText.text = scrPlayerManager.Playertype[i].PlayerName;
			changeTextureToPlayerState(i);
		}
	}
	
	public override void OnSelectedEvent(GUIItem item)
	{
		// Taps count only once the scroll has settled and a screen manager is attached.
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
		{
			if(item.name == "Player1Button")
			{
				PlayerButtonEvent(0);
			}else if(item.name == "Player2Button")
			{
				PlayerButtonEvent(1);
			}else if(item.name == "Player3Button")
			{
				PlayerButtonEvent(2);
			}else if(item.name == "Player4Button")
			{
				PlayerButtonEvent(3);
			}else if(item.name == "Player5Button")
			{
				PlayerButtonEvent(4);
			}
		}
	}
	
	/// <summary>
	/// A locked player is unlocked only if the coin total covers its price. Otherwise the tap
	/// does nothing. An Active player also ignores the tap.
	/// </summary>
	void PlayerButtonEvent(int index){
			if(scrPlayerManager.Playertype[index].eStatusType == eStatus.locked)
			{
				if(scrPlayerManager.GetTotalCoinStatus() >= scrPlayerManager.Playertype[index].PurchasedCoinRequired)
				{
					scrPlayerManager.ActivateAndUnlockPlayer(scrPlayerManager.Playertype[index].PlayerName);
					changeTextureToPlayerState(index);
				}
			}else if(scrPlayerManager.Playertype[index].eStatusType == eStatus.Purchased)
			{
				scrPlayerManager.ActivateAndUnlockPlayer(scrPlayerManager.Playertype[index].PlayerName);
				changeTextureToPlayerState(index);
			}
	}
	
	/// <summary>
	/// Repaints every button from its player's current status; the Index argument is not read.
	/// Purchased players get the purchased textures and Active players get the active textures.
	/// Buttons of locked players are left as they are. BuyButton needs at least as many entries as
	/// Playertype.
	/// </summary>
	void changeTextureToPlayerState(int Index){
		for(int i = 0;i < scrPlayerManager.Playertype.Length;i++){
			if(scrPlayerManager.Playertype[i].eStatusType == eStatus.Purchased)
			{
				BuyButton[i].guiTexture.texture = PurchasedButtonNormalTexture;
				BuyButton[i]._texNormalState = PurchasedButtonNormalTexture;
				BuyButton[i]._texSelectedState = PurchasedButtonActiveTexture;
				BuyButton[i]._texHoverState = PurchasedButtonActiveTexture;
			}else if(scrPlayerManager.Playertype[i].eStatusType == eStatus.Active)
			{
				BuyButton[i].guiTexture.texture = ActiveButtonNormalTexture;
				BuyButton[i]._texNormalState = ActiveButtonNormalTexture;
				BuyButton[i]._texSelectedState = ActiveButtonActiveTexture;
				BuyButton[i]._texHoverState = ActiveButtonActiveTexture;
			}
		}
	}
}
