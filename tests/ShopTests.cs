/*
 * Drives the shop: opening it from the menu or from the level's not-enough-coins pop-up, switching
 * its tabs, buying and activating bats and characters, and using the 3D shop player with its own
 * player and bat screens. OpenShop restarts Cricket on the given prefs file, so calling it again
 * checks what was saved. OpenShop, Tap and Shows are also used by ServicesTests. Sent counts one
 * native request among those sent since an index taken before the test, because the request list
 * is not cleared here.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The shop: its screens, bats and characters, and the shop player. A coin pack bought through the
/// store stand-in is tested in ServicesTests.ACoinPackIsPaidOnlyWhenTheTestSaysSo.
/// </summary>
public class ShopTests
{
	/// <summary>
	/// Starts Cricket (first start: 200 coins, then coins are added) and taps the menu's CoinsButton.
	/// </summary>
	public static void OpenShop(string prefs, int addedCoins)
	{
		Play.Cricket(prefs);
		// Coins are added after the start, so on a first start the total is 200 plus addedCoins.
		GameManager.instance.scrPlayerManager.SetTotalCoinStatus(eOperation.Add, addedCoins);
		EngineLoop.Run(0.4f);
		Tap("CoinsButton");
		EngineLoop.Run(0.2f);
	}

	public static void Tap(string name)
	{
		Assert.True(EngineLoop.Tap(name), name);
		EngineLoop.Run(0.4f);
	}

	public static bool Shows(string line)
	{
		return EngineLoop.ScreenText().Contains(line);
	}

	static string Texture(string name)
	{
		return GameObject.Find(name).guiTexture.texture.name;
	}

	static int Sent(string request, int from)
	{
		List<string> requests = Native.NativeServices.Requests;
		// Only requests from index from onward are counted, which leaves out those of earlier
		// tests.
		return requests.GetRange(from, requests.Count - from).FindAll(delegate(string r) { return r == request; }).Count;
	}

	[Fact]
	public void CoinsButtonOpensTheShopWhoseTabsSwitchAndBackButtonOrBackCloses()
	{
		OpenShop(Play.NewPrefs(), 0);
		Assert.True(Shows("[Coin1BG]") && Shows("CoinText: 200"));
		Tap("BatsTab");
		Assert.True(Shows("Bat2Name: Power") && !Shows("[Coin1BG]"));
		Tap("CharacterTab");
		Assert.True(Shows("Player2Name: Opener") && !Shows("Bat2Name: Power"));
		Tap("CoinsTab");
		Assert.True(Shows("[Coin7BG]") && !Shows("Player2Name: Opener"));
		Tap("BackButton");
		// BackButton returns to the menu and removes the shop's 3D player.
		Assert.True(Shows("[PlayButton]") && !Shows("[Coin1BG]") && !Shows("[CoinsTab]"));
		Assert.Null(GameObject.Find("ShopScreenPlayer"));
		Tap("CoinsButton");
		EngineLoop.Run(0.2f);
		// The device Back key closes the shop as well.
		EngineLoop.Back();
		EngineLoop.Run(0.4f);
		Assert.True(Shows("[PlayButton]") && !Shows("[Coin1BG]") && !Shows("[BackButton]"));
		Tap("CoinsButton");
		Assert.True(Shows("[Coin1BG]"));
	}

	[Fact]
	public void FromTheNotEnoughCoinsPopUpTheShopClosesBackToTheLevel()
	{
		Play.Cricket(Play.NewPrefs());
		// 5 coins are left, too few to play level 1, so PlayButton opens the pop-up.
		GameManager.instance.scrPlayerManager.SetTotalCoinStatus(eOperation.Substract, 195);
		EngineLoop.Run(0.4f);
		Tap("PlayButton");
		Tap("Level1Button");
		Tap("PlayButton");
		Tap("StoreButton");
		Tap("BatsTab");
		// The shop opened from the pop-up sits over the level screen, whose text stays shown.
		Assert.True(Shows("Bat2Name: Power") && Shows("LevelIndexText: Level 1"));
		Tap("BackButton");
		// BackButton closes the shop. The level screen is still there, and PlayButton again finds
		// too few coins.
		Assert.False(Shows("Bat2Name: Power") || Shows("[BatsTab]"));
		Tap("PlayButton");
		Assert.True(Shows("MessageText: Not enough coins"));
		Tap("StoreButton");
		// Going into the player screen and back out first still lets Back close the shop and the
		// pop-up together. That leaves the level screen, not the menu.
		Tap("Bip001");
		EngineLoop.Run(0.6f);
		Tap("BackFromPlayer");
		EngineLoop.Run(1.5f);
		EngineLoop.Back();
		EngineLoop.Run(0.4f);
		Assert.False(Shows("[CoinsTab]") || Shows("MessageText: Not enough coins") || Shows("[CoinsButton]"));
		Assert.True(Shows("LevelIndexText: Level 1"));
	}

	[Fact]
	public void BatsAndCharactersAreBoughtAndActivatedAndKept()
	{
		string prefs = Play.NewPrefs();
		// The index is taken before the start, so Sent counts only the achievement requests of
		// this test.
		int from = Native.NativeServices.Requests.Count;
		OpenShop(prefs, 800);
		Tap("BatsTab");
		Tap("Bat5Button");
		// A tap on Bat5 leaves its button on BuyButton.
		Assert.Equal("BuyButton", Texture("Bat5Button"));
		// The first tap buys Bat2 and the second activates it. Bat1, the default, drops back to
		// Purchased.
		Tap("Bat2Button");
		Assert.Equal("PurchasedButton", Texture("Bat2Button"));
		Tap("Bat2Button");
		Assert.Equal("ActiveButton", Texture("Bat2Button"));
		Assert.Equal("PurchasedButton", Texture("Bat1Button"));
		Tap("CharacterTab");
		// Player3 is bought and activated, Player1 is activated, then Player3 is activated again.
		// Only the last one activated shows ActiveButton.
		Tap("Player3Button");
		Tap("Player3Button");
		Tap("Player1Button");
		Tap("Player3Button");
		Assert.Equal("ActiveButton", Texture("Player3Button"));
		Assert.Equal("PurchasedButton", Texture("Player1Button"));
		Assert.True(Shows("CoinText: 1000"));
		// Each achievement is sent once, even though Player3 is activated twice.
		Assert.Equal(1, Sent("native: Send_Achievement 3", from));
		Assert.Equal(1, Sent("native: Send_Achievement 4", from));

		// After a restart, the saved choices set both the manager's textures and the shop model's
		// body and bat.
		OpenShop(prefs, 0);
		Assert.Equal("PlayerSlugger", GameManager.instance.scrPlayerManager.PlayerTexture.name);
		Assert.Equal("BatPower", GameManager.instance.scrPlayerManager.BatTexture.name);
		Assert.Equal("PlayerSlugger", GameObject.Find("Bip001").renderer.material.mainTexture.name);
		Assert.Equal("BatPower", GameObject.Find("bat").renderer.material.mainTexture.name);
	}

	[Fact]
	public void TheShopPlayerIsCustomisedThroughHisBodyAndBat()
	{
		OpenShop(Play.NewPrefs(), 800);
		Tap("Bip001");
		EngineLoop.Run(0.6f);
		// The body tap opens the player screen on the default Rookie and hides the tip.
		Assert.True(Shows("PropText: Rookie") && !Shows("TipText: Tap the batsman or his bat"));
		// A rightward swipe turns the model off its starting angle.
		EngineLoop.Swipe(150, 450, 450, 450);
		Assert.NotEqual(0f, GameObject.Find("ShopPlayer(Clone)").transform.eulerAngles.y, 1);
		Tap("NextPlayerButton");
		// The Opener costs 500 (1000 - 500 = 500), and its price is hidden once bought.
		Assert.True(Shows("PropText: Opener") && Shows("CoinValue: 500"));
		Tap("BuyPlayerButton");
		Assert.True(Shows("CoinText: 500") && !Shows("CoinValue: 500"));
		// A second tap on a bought player activates it.
		Tap("BuyPlayerButton");
		Assert.Equal("ActiveButton", Texture("BuyPlayerButton"));
		Assert.Equal(eStatus.Active, GameManager.instance.scrPlayerManager.Playertype[1].eStatusType);
		Tap("NextPlayerButton");
		// The next player costs more than the 500 left, so the pop-up shows and the coins stay.
		Tap("BuyPlayerButton");
		Assert.True(Shows("LessCoinsEffect(Clone): Not enough coins") && Shows("CoinText: 500"));
		Tap("BackFromPlayer");
		// Closing the screen brings the tip back and turns the model back to 0.
		EngineLoop.Run(1.5f);
		Assert.True(Shows("TipText: Tap the batsman or his bat") && !Shows("PropText: Slugger"));
		Assert.Equal(0f, GameObject.Find("ShopPlayer(Clone)").transform.eulerAngles.y, 1);

		Tap("bat");
		EngineLoop.Run(0.6f);
		// The bat screen opens on the default Classic bat, which gives no score bonus.
		Assert.True(Shows("PropText: Classic") && Shows("ScoreBonusText: No Bonus"));
		Tap("NextBatButton");
		// The second bat takes the last 500 coins and becomes Purchased.
		Tap("BuyBatButton");
		Assert.True(Shows("CoinText: 0"));
		Assert.Equal(eStatus.Purchased, GameManager.instance.scrPlayerManager.BatType[1].eStatusType);
		Tap("BuyBatButton");
		Tap("BackFromBat");
		EngineLoop.Run(1.5f);
		Assert.False(Shows("PropText: Power"));

		// Reopened, the screen's button is the shown player's own, whatever the first bat's.
		Tap("Bip001");
		EngineLoop.Run(0.6f);
		Assert.Equal("ActiveButton", Texture("BuyPlayerButton"));
	}
}
