/*
 * Checks the main menu: the splash that loads it, the sound toggles, the country tray, and the
 * tutorial and achievements screens, each test on a fresh PlayerPrefs file. Several tests start
 * Cricket a second time on the same file to see which choices the game reads back. Texture reads
 * the main texture of a named object's renderer, which the tray's 3D buttons use.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	static string Texture(string name)
	{
		return GameObject.Find(name).renderer.material.mainTexture.name;
	}

	[Fact]
	public void SplashLoadsTheMenuWithTheCoinTotalAndAStartKeepsIt()
	{
		string prefs = Play.NewPrefs();
		// The splash is loaded by hand, with the same reset, prefs file and scene list that
		// Play.Cricket uses.
		EngineLoop.Reset();
		PlayerPrefs.FilePath = prefs;
		Program.RegisterScenes();
		Application.LoadLevel("Splash");
		// 3.5 seconds let the splash ask for a full-screen ad and hand over to the menu.
		EngineLoop.Run(3.5f);
		Assert.Contains("native: Show_FullScreen_Ads", Native.NativeServices.Requests);
		Assert.Contains("CoinText: 200", EngineLoop.ScreenText());
		Assert.Contains("[PlayButton]", EngineLoop.ScreenText());

		// A second start on the same file keeps the 200 coins and the 3 spins instead of seeding
		// them again.
		Play.Cricket(prefs);
		EngineLoop.Run(0.5f);
		Assert.Contains("CoinText: 200", EngineLoop.ScreenText());
		Assert.Equal(3, PlayerPrefs.GetInt("RemainingSpins"));
	}

	[Fact]
	public void MusicAndEffectsMuteAndTheChoiceIsKept()
	{
		string prefs = Play.NewPrefs();
		Play.Cricket(prefs);
		EngineLoop.Run(0.5f);
		// The menu tune plays at start unless music is muted.
		Assert.Contains("Westindies Game Over Tune", AudioSource.Played);
		EngineLoop.Tap("MusicOFF");
		EngineLoop.Tap("SFXOFF");
		SoundManager.Instance.PlaySFX("SpinWheel");
		Assert.DoesNotContain("SpinWheel", AudioSource.Played);

		// After the restart nothing plays, not even the menu tune, so both mutes were read back
		// from the prefs.
		Play.Cricket(prefs);
		EngineLoop.Run(0.5f);
		SoundManager.Instance.PlaySFX("SpinWheel");
		Assert.Empty(AudioSource.Played);
		EngineLoop.Tap("MusicON");
		EngineLoop.Tap("SFXON");
		SoundManager.Instance.PlaySFX("SpinWheel");
		// Turning music on starts the tune again before the effect plays, which gives this order.
		Assert.Equal(new string[] { "Westindies Game Over Tune", "SpinWheel" }, AudioSource.Played.ToArray());
		Assert.Equal("MusicON", PlayerPrefs.GetString("MusicValue"));
	}

	[Fact]
	public void TheTrayTurnsSelectsCountriesSellsIndiaAndOpensMore()
	{
		string prefs = Play.NewPrefs();
		Play.Cricket(prefs);
		EngineLoop.Run(1.5f);
		// A leftward swipe of 300 pixels turns the tray. After 2 seconds it rests at 90 degrees,
		// checked to one decimal place.
		EngineLoop.Swipe(600, 320, 300, 320);
		EngineLoop.Run(2);
		Assert.Equal(90f, GameObject.Find("_SceneSelectionObjects(Clone)").transform.localEulerAngles.y, 1);
		EngineLoop.Tap("WI");
		Assert.Equal(COUNTRY.WI, GameManager.instance._eCOUNTRY);
		Assert.Equal("PlaySelected", Texture("WIPlay"));

		EngineLoop.Swipe(600, 320, 300, 320);
		EngineLoop.Run(2);
		// India needs more than 200 coins, so the first tap shows the pop-up and India stays
		// locked. With 1100 coins the tap leaves 100, so India costs 1000.
		EngineLoop.Tap("IndiaPlay");
		Assert.Contains("LessCoinsEffect(Clone): Not enough coins", EngineLoop.ScreenText());
		Assert.Equal("IndiaLocked", Texture("India"));
		Assert.Contains("CoinText: 200", EngineLoop.ScreenText());
		GameManager.instance.scrPlayerManager.SetTotalCoinStatus(eOperation.Add, 900);
		EngineLoop.Tap("IndiaPlay");
		Assert.Contains("CoinText: 100", EngineLoop.ScreenText());
		Assert.Equal("India", Texture("India"));

		EngineLoop.Swipe(600, 320, 300, 320);
		EngineLoop.Run(2);
		EngineLoop.Tap("More");
		Assert.Equal(new string[] { "http://www.gamestudio.example/" }, Application.OpenedURLs.ToArray());

		// After a restart India stays unlocked, as its texture and the third country status show.
		Play.Cricket(prefs);
		EngineLoop.Run(1.5f);
		Assert.Equal("India", Texture("India"));
		Assert.Equal(eStadiumStatus.unLocked, GameManager.instance._CountryStatus[2].eStadiumStatusType);
	}

	[Fact]
	public void TutorialOpensAndCloseOrBackReturnToTheMenu()
	{
		Play.Cricket(Play.NewPrefs());
		EngineLoop.Run(0.5f);
		EngineLoop.Tap("TutorialButton");
		EngineLoop.Run(0.5f);
		Assert.Contains("[InstructionImage]", EngineLoop.ScreenText());
		Assert.DoesNotContain("[PlayButton]", EngineLoop.ScreenText());
		EngineLoop.Tap("CloseButton");
		EngineLoop.Run(0.5f);
		Assert.Contains("[PlayButton]", EngineLoop.ScreenText());
		EngineLoop.Tap("TutorialButton");
		EngineLoop.Run(0.5f);
		// Back closes the tutorial just as CloseButton does.
		EngineLoop.Back();
		EngineLoop.Run(0.5f);
		Assert.Contains("[PlayButton]", EngineLoop.ScreenText());
		Assert.DoesNotContain("[InstructionImage]", EngineLoop.ScreenText());
	}

	[Fact]
	public void AchievementsAreShownAndBackQuits()
	{
		Play.Cricket(Play.NewPrefs());
		EngineLoop.Run(0.5f);
		EngineLoop.Tap("AchieveButton");
		Assert.Equal("native: Show_Achievement", Native.NativeServices.Requests[Native.NativeServices.Requests.Count - 1]);
		Assert.False(Application.isQuitRequested);
		// On the menu itself, Back asks the application to quit.
		EngineLoop.Back();
		Assert.True(Application.isQuitRequested);
	}
}
