/*
 * Drives the bonus spin screen and its countdown as a player would. Each test starts the game
 * through Play.Cricket with a prefs store, acts with taps, back presses and simulated seconds
 * through EngineLoop, then checks lines from EngineLoop.ScreenText or values in PlayerPrefs.
 * StartAfter rewrites the saved timer and spin flags between two starts, so the second start sees
 * a countdown that began a chosen number of seconds ago.
 */
using UnityEngine;
using Xunit;

public class BonusTests
{
	/// <summary>
	/// Starts as if the last spin (free spins off, none left) was the given seconds ago.
	/// </summary>
	static void StartAfter(string prefs, double seconds)
	{
		// The first start lets resetSavedTimer write a current SavedTimer; the second start reads
		// the prefs as rewritten below.
		Play.Cricket(prefs);
		ApplicationTimer.resetSavedTimer();
		// SavedTimer holds ticks as a decimal string, and a tick is 100 ns: going back 3590
		// seconds subtracts 35,900,000,000 ticks.
		long saved = long.Parse(PlayerPrefs.GetString("SavedTimer")) - System.TimeSpan.FromSeconds(seconds).Ticks;
		PlayerPrefs.SetString("SavedTimer", saved.ToString());
		PlayerPrefs.SetInt("ISBonusSpinsActive", 0);
		PlayerPrefs.SetInt("RemainingSpins", 0);
		Play.Cricket(prefs);
		EngineLoop.Run(0.5f);
	}

	/// <summary>
	/// Gives the first screen line that starts with the prefix, or null; the tests use null to
	/// check that a thing is not on screen.
	/// </summary>
	static string Line(string start)
	{
		foreach(string line in EngineLoop.ScreenText())
		{
			if(line.StartsWith(start))
				return line;
		}
		return null;
	}

	[Fact]
	public void ASpinGivesTheSlotsPrizeAndBackOrTheBackKeyClose()
	{
		Play.Cricket(Play.NewPrefs());
		EngineLoop.Run(0.5f);
		Assert.Null(Line("[TimerBG]"));
		EngineLoop.Tap("BonusButton");
		EngineLoop.Run(0.5f);
		Assert.Contains("RemainingSpins: Remaining\nSpins :3", EngineLoop.ScreenText());
		EngineLoop.Tap("SpinButton");
		EngineLoop.Run(3.5f);
		Assert.Contains("CollectedCoins: You won 100 coins", EngineLoop.ScreenText());
		Assert.Contains("RemainingSpins: Remaining\nSpins :2", EngineLoop.ScreenText());
		Assert.Equal(2, EngineLoop.ScreenText().FindAll(delegate(string s) { return s == "CoinText: 300"; }).Count);
		// A fixed seed makes the next spin repeatable; the assertions below expect a free spin,
		// which leaves the count at 2 instead of lowering it.
		Random.seed = 13;
		EngineLoop.Tap("SpinButton");
		EngineLoop.Run(3.5f);
		Assert.Contains("CollectedCoins: You won 1 free spin", EngineLoop.ScreenText());
		Assert.Contains("RemainingSpins: Remaining\nSpins :2", EngineLoop.ScreenText());

		EngineLoop.Tap("BackButton");
		EngineLoop.Run(0.5f);
		Assert.Null(Line("[SpinButton]"));
		EngineLoop.Tap("BonusButton");
		EngineLoop.Run(0.5f);
		// The device back key should close the bonus screen the same way the BackButton did.
		EngineLoop.Back();
		EngineLoop.Run(0.5f);
		Assert.Null(Line("[SpinButton]"));
		EngineLoop.Tap("TutorialButton");
		Assert.NotNull(GameObject.Find("TutorialScreen(Clone)"));
	}

	[Fact]
	public void AfterTheLastSpinTheCountdownRunsAndGoesOnAcrossStarts()
	{
		string prefs = Play.NewPrefs();
		Play.Cricket(prefs);
		// Set after the start and before the first Run, so the game sees one spin left when the
		// bonus screen opens.
		PlayerPrefs.SetInt("RemainingSpins", 1);
		EngineLoop.Run(0.5f);
		EngineLoop.Tap("BonusButton");
		EngineLoop.Run(0.5f);
		EngineLoop.Tap("SpinButton");
		EngineLoop.Run(3.5f);
		Assert.StartsWith("TimerCount: Next Spin in \n00:59:", Line("TimerCount: Next"));
		// With no spins left, the count stays at 0 and the coins stay at 300.
		EngineLoop.Tap("SpinButton");
		EngineLoop.Run(3.5f);
		Assert.Contains("RemainingSpins: Remaining\nSpins :0", EngineLoop.ScreenText());
		Assert.Contains("CoinText: 300", EngineLoop.ScreenText());
		EngineLoop.Back();
		EngineLoop.Run(0.5f);
		Assert.NotNull(Line("[TimerBG]"));
		Assert.NotNull(Line("TimerCount: 00:59:"));

		// 3590 seconds into the hour leaves 10 seconds, so the countdown reads 00:00:, and the 15
		// seconds run next let it end and restore 3 spins.
		StartAfter(prefs, 3590);
		Assert.NotNull(Line("TimerCount: 00:00:"));
		EngineLoop.Run(15);
		Assert.Null(Line("[TimerBG]"));
		Assert.Equal(3, PlayerPrefs.GetInt("RemainingSpins"));
	}

	[Fact]
	public void TheCountdownEndingOnTheBonusScreenGivesSpinsBack()
	{
		// 3597 seconds leaves 3 seconds of the hour, so the 4 seconds run after the tap let the
		// countdown end while the bonus screen is open.
		StartAfter(Play.NewPrefs(), 3597);
		EngineLoop.Tap("BonusButton");
		EngineLoop.Run(0.5f);
		EngineLoop.Tap("SpinButton");
		Assert.Contains("RemainingSpins: Remaining\nSpins :0", EngineLoop.ScreenText());
		EngineLoop.Run(4);
		Assert.Contains("RemainingSpins: Remaining\nSpins :3", EngineLoop.ScreenText());
		EngineLoop.Tap("SpinButton");
		EngineLoop.Run(3.5f);
		Assert.Contains("RemainingSpins: Remaining\nSpins :2", EngineLoop.ScreenText());
		EngineLoop.Back();
		EngineLoop.Run(0.5f);
		Assert.Null(Line("[TimerBG]"));
	}

	[Fact]
	public void CheckBonusStateRules()
	{
		string prefs = Play.NewPrefs();
		// Already due: a day has passed.
		StartAfter(prefs, 25 * 3600);
		Assert.Null(Line("[TimerBG]"));
		Assert.Equal(3, PlayerPrefs.GetInt("RemainingSpins"));
		// Borrowed minute: 1:00:00 less 0:20:15 is 0:39:45.
		StartAfter(prefs, 20 * 60 + 15);
		Assert.NotNull(Line("TimerCount: 00:39:4"));
		// More minutes elapsed than the minimum's borrow an hour: 1:10:00 less 0:20:15 is 0:49:45.
		BonusHandler bonus = GameObject.Find("MainScreen(Clone)").GetComponent<BonusHandler>();
		bonus.MinMinutesToBonus = 10;
		bonus.checkBonusState();
		EngineLoop.Run(0.1f);
		Assert.NotNull(Line("TimerCount: 00:49:4"));
		// Past the minimum of one hour.
		StartAfter(prefs, 3600 + 5 * 60);
		Assert.Null(Line("[TimerBG]"));
		Assert.Equal(1, PlayerPrefs.GetInt("ISBonusSpinsActive"));
		Assert.Equal(3, PlayerPrefs.GetInt("RemainingSpins"));
	}

	[Fact]
	public void FromTheNotEnoughCoinsPopUpTheBonusScreenGivesThePopUpBack()
	{
		Play.Cricket(Play.NewPrefs());
		EngineLoop.Run(2);
		// Taking 195 coins leaves too few to play level 1, so Play below opens the not enough
		// coins message.
		GameManager.instance.scrPlayerManager.SetTotalCoinStatus(eOperation.Substract, 195);
		EngineLoop.Tap("PlayButton");
		EngineLoop.Run(0.5f);
		EngineLoop.Tap("Level1Button");
		EngineLoop.Run(0.5f);
		EngineLoop.Tap("PlayButton");
		EngineLoop.Run(0.5f);
		EngineLoop.Tap("FreeCoinButton");
		EngineLoop.Run(0.5f);
		Assert.NotNull(GameObject.Find("BonusCameraNotEnoughCoin(Clone)"));
		// Back from the bonus popup must return to the message; the second Back closes the message
		// and leaves the level screen.
		EngineLoop.Tap("BackButton");
		EngineLoop.Run(0.5f);
		Assert.Null(GameObject.Find("BonusCameraNotEnoughCoin(Clone)"));
		Assert.Contains("MessageText: Not enough coins", EngineLoop.ScreenText());
		EngineLoop.Tap("BackButton");
		EngineLoop.Run(0.5f);
		Assert.DoesNotContain("MessageText: Not enough coins", EngineLoop.ScreenText());
		Assert.Contains("LevelIndexText: Level 1", EngineLoop.ScreenText());
	}
}
