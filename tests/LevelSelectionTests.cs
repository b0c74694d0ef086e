/*
 * Drives the level selection screen: each test starts Cricket on a fresh PlayerPrefs file, opens
 * the screen for one country, taps named objects and then reads the screen's text lines, the coin
 * total and the saved prefs. OpenLevelSelection restarts the game every time it is called. A
 * second call on the same prefs file therefore checks what a restart reads back from the saved
 * stars and pack states. Tap and Coins keep the steps short, and each test starts from the 200
 * coins of a first launch.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LevelSelectionTests
{
	/// <summary>
	/// Starts Cricket and opens level selection for the country as the menu's Play does.
	/// </summary>
	static void OpenLevelSelection(string prefs, int country)
	{
		Play.Cricket(prefs);
		// The country index is set before the screen loads, because the packs and texts are built
		// for it. Going by the pref keys the tests check, index 1 gives the SAPack states and
		// index 2 the WIPack ones.
		GameManager.instance._sGUIHandler.setSceneIndex(country);
		GameManager.instance._sGUIHandler._MainScreenManager.LoadScreen("LevelSelectionScreen");
		// Half a second of frames lets the screen build before its text is read.
		EngineLoop.Run(0.5f);
	}

	static void Tap(string name)
	{
		// Fails with the object's name when no object by that name takes the tap, then runs 0.4 s
		// so the tap's effect shows.
		Assert.True(EngineLoop.Tap(name), name);
		EngineLoop.Run(0.4f);
	}

	static int Coins()
	{
		return GameManager.instance.scrPlayerManager.GetTotalCoinStatus();
	}

	[Fact]
	public void PlayOpensTheCountrysPacksAndALockedPackIsBoughtWithCoins()
	{
		string prefs = Play.NewPrefs();
		OpenLevelSelection(prefs, 2);
		List<string> screen = EngineLoop.ScreenText();
		Assert.Contains("Level1Text: Score 500", screen);
		Assert.Contains("Level10Text: Orlando chain x1", screen);

		Tap("Pack2Tab");
		screen = EngineLoop.ScreenText();
		Assert.Contains("RequirementText: Requires 15 Stars in Pack1", screen);
		Assert.Contains("ProgressText: Stars earned: 0", screen);
		// Pack2 of country 2 costs 500 coins against the 200 held, so the tap shows the pop-up and
		// spends nothing.
		Assert.Contains("CoinRequirementText: Or unlock now for coins: 500", screen);
		Tap("UnlockButton");
		Assert.Contains("LessCoinsEffect(Clone): Not enough coins", EngineLoop.ScreenText());
		Assert.Equal(200, Coins());

		// 200 + 400 = 600 coins, and the 500-coin unlock leaves 100.
		GameManager.instance.scrPlayerManager.SetTotalCoinStatus(eOperation.Add, 400);
		Tap("UnlockButton");
		Assert.Equal(100, Coins());
		// The pack state is saved as the int value of ePackLockState.
		Assert.Equal((int)ePackLockState.Bought, PlayerPrefs.GetInt("WIPack2"));
		Assert.Contains("Level3Text: Gelato chain x1", EngineLoop.ScreenText());
	}

	[Fact]
	public void ALevelShowsItsDetailsSellsPowerUpsAndPaysToPlay()
	{
		string prefs = Play.NewPrefs();
		Play.Cricket(prefs);
		// Stars and best score are keyed by level number alone. They are set between a first start
		// and the restart that OpenLevelSelection does, so that restart reads them.
		PlayerPrefs.SetInt("Level3Stars", 2);
		PlayerPrefs.SetInt("Level3BestScore", 870);
		Native.NativeServices.Requests.Clear();
		OpenLevelSelection(prefs, 1);
		// Two stars select the LevelStars2 texture for the level's button.
		Assert.Equal("LevelStars2", GameObject.Find("Level3Button").guiTexture.texture.name);

		Tap("Level3Button");
		List<string> screen = EngineLoop.ScreenText();
		// The level buttons are hidden while the level's detail panel is up.
		Assert.DoesNotContain("[Level3Button]", screen);
		Assert.Contains("LevelIndexText: Level 3", screen);
		Assert.Contains("ObjectiveText: Score 500 runs in 10 balls", screen);
		Assert.Contains("BallsAvailableText: Balls Available\n10", screen);
		Assert.Contains("BestScoreText: Your Best : 870", screen);
		Assert.Contains("CoinNeededText: 10", screen);
		Assert.Contains("[Star2]", screen);
		Assert.DoesNotContain("[Star3]", screen);

		// The asserts expect three bomb taps to give only 2 bombs, and all four taps together to
		// cost 30 of the 200 coins.
		Tap("BombPowerUpButton");
		Tap("BombPowerUpButton");
		Tap("BombPowerUpButton");
		Tap("SplitterPowerUpButton");
		screen = EngineLoop.ScreenText();
		Assert.Contains("BombPowerUpAvailableText: 2", screen);
		Assert.Contains("SplitterPowerUpAvailableText: 1", screen);
		Assert.Equal(170, Coins());

		Tap("PlayButton");
		// Play charges the level's CoinNeeded of 10 (170 - 10 = 160) and sends an analytics event
		// naming the country, level and pack.
		Assert.Equal(160, Coins());
		Assert.Contains("native: GoogleAnalyticsEvent Played_SouthAfrica_Level3Pack1", Native.NativeServices.Requests);
	}

	[Fact]
	public void APackUnlocksWithTheStarsOfThePackBeforeAndStaysBought()
	{
		string prefs = Play.NewPrefs();
		Play.Cricket(prefs);
		// Levels 1 to 7 at 2 stars each make 14, one short of the 15 stars that Pack2 needs.
		for(int i = 1; i <= 7; i++)
			PlayerPrefs.SetInt("Level" + i + "Stars", 2);
		OpenLevelSelection(prefs, 1);
		Tap("Pack2Tab");
		Assert.Contains("ProgressText: Stars earned: 14", EngineLoop.ScreenText());
		Assert.Equal((int)ePackLockState.Locked, PlayerPrefs.GetInt("SAPack2"));

		// One star in Level8 makes 15. The restart inside OpenLevelSelection recomputes the state
		// and saves Pack2 as Unlocked without spending coins.
		PlayerPrefs.SetInt("Level8Stars", 1);
		OpenLevelSelection(prefs, 1);
		Tap("Pack2Tab");
		Assert.Contains("Level1Text: Score 800", EngineLoop.ScreenText());
		Assert.Equal((int)ePackLockState.Unlocked, PlayerPrefs.GetInt("SAPack2"));
		Tap("Pack3Tab");
		List<string> screen = EngineLoop.ScreenText();
		Assert.Contains("RequirementText: Requires 20 Stars in Pack2", screen);
		Assert.Contains("ProgressText: Stars earned: 0", screen);

		// 200 + 600 = 800 coins. After the unlock and a restart, Pack3 shows its levels and the
		// total is 0, so this unlock took all 800.
		GameManager.instance.scrPlayerManager.SetTotalCoinStatus(eOperation.Add, 600);
		Tap("UnlockButton");
		OpenLevelSelection(prefs, 1);
		Tap("Pack3Tab");
		Assert.Contains("Level1Text: Score 1300", EngineLoop.ScreenText());
		Assert.Equal(0, Coins());
	}

	[Fact]
	public void TooFewCoinsOpenThePopUpWhichGivesTheLevelScreenBack()
	{
		string prefs = Play.NewPrefs();
		OpenLevelSelection(prefs, 3);
		// 200 - 185 = 15 coins, too few for level 1 of country 3 as the asserts show, so
		// PlayButton opens the pop-up and spends nothing.
		GameManager.instance.scrPlayerManager.SetTotalCoinStatus(eOperation.Substract, 185);
		Tap("Level1Button");
		Tap("PlayButton");
		Assert.Contains("MessageText: Not enough coins", EngineLoop.ScreenText());
		Assert.Equal(15, Coins());
		// The pop-up's PlayButton must still take this tap. BackButton then closes the pop-up and
		// gives the level screen back.
		Tap("PlayButton");
		Tap("BackButton");
		Assert.DoesNotContain("MessageText: Not enough coins", EngineLoop.ScreenText());

		// The first bomb costs 10 and leaves 5. The second bomb finds too few coins and opens the
		// same pop-up.
		Tap("BombPowerUpButton");
		Tap("BombPowerUpButton");
		Assert.Contains("MessageText: Not enough coins", EngineLoop.ScreenText());
		Assert.Equal(5, Coins());
		Tap("BackButton");

		// 5 + 20 = 25 coins, and a 10-coin bomb leaves 15 and makes 2 bombs in all.
		GameManager.instance.scrPlayerManager.SetTotalCoinStatus(eOperation.Add, 20);
		Tap("BombPowerUpButton");
		Assert.Contains("BombPowerUpAvailableText: 2", EngineLoop.ScreenText());
		Assert.Equal(15, Coins());
		Tap("BackButton");
		Tap("Pack2Tab");
		// Pack2 of country 3 costs 600 coins, against 500 in country 2.
		Assert.Contains("CoinRequirementText: Or unlock now for coins: 600", EngineLoop.ScreenText());
	}
}
