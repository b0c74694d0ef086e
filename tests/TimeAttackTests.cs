/*
 * Plays timed mode the way a player would, by tapping named objects and swiping through
 * EngineLoop, and asserts on the text labels that Screen returns. Each test starts with PlayIndia.
 * Bat waits for a ball and hits it, and TimeUp waits for the end-of-round RetryButton. The retry,
 * more-time and menu buttons are only tapped after TimeUp.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TimeAttackTests
{
	static void Tap(string name)
	{
		// The name doubles as the failure message. The 0.4 s run lets the screen change before the
		// next tap or check.
		Assert.True(EngineLoop.Tap(name), name);
		EngineLoop.Run(0.4f);
	}

	/// <summary>
	/// From the menu, as a player: TimeAttackButton, then India.
	/// </summary>
	static void PlayIndia()
	{
		Play.Cricket(Play.NewPrefs());
		EngineLoop.Run(1.5f);
		Tap("TimeAttackButton");
		Assert.Contains("IndiaTimeText: 60", Screen());
		Tap("IndiaButton");
	}

	/// <summary>
	/// Swipes up at India's 100 as the next ball drops to the pitch.
	/// </summary>
	static void Bat()
	{
		while(GameObject.Find("BallTest(Clone)") == null)
			EngineLoop.Step();
		// The swipe only starts once the ball has fallen below y -0.5, so its timing follows the
		// ball rather than a fixed delay.
		while(GameObject.Find("BallTest(Clone)").transform.position.y > -0.5f)
			EngineLoop.Step();
		Vector3 p = Camera.main.WorldToScreenPoint(new Vector3(0, 5, 25));
		// The start and end share the same screen x, so the swipe runs straight up and ends at the
		// projection of world point (0, 5, 25).
		EngineLoop.Swipe(p.x, 100, p.x, p.y);
		EngineLoop.Run(2f);
	}

	static void TimeUp()
	{
		while(GameObject.Find("RetryButton") == null)
			EngineLoop.Step();
		EngineLoop.Run(0.4f);
	}

	static List<string> Screen()
	{
		return EngineLoop.ScreenText();
	}

	[Fact]
	public void ACountryStartsTimedPlayWhereTheClockRunsAndHitsScore()
	{
		PlayIndia();
		Assert.NotNull(GameObject.Find("INDStreet(Clone)"));
		EngineLoop.Run(1f);
		Assert.Contains("TimeText: 59", Screen());
		Bat();
		List<string> screen = Screen();
		Assert.Contains("BallsHitText: 1", screen);
		Assert.Contains("TimeScoreText: 100", screen);
		Assert.Contains("ScoreText: 100", screen);
		Assert.Contains("BallText: 1", screen);
		Assert.Contains("TimeText: 55", screen);
		// Precision 1 rounds both values to one decimal place: 55/60 = 0.9166 becomes 0.9.
		Assert.Equal(55f / 60f, GameObject.Find("TimeBar").transform.localScale.x, 1);
	}

	[Fact]
	public void TimeUpOffersRetryMoreTimeAndTheMenu()
	{
		PlayIndia();
		Bat();
		TimeUp();
		Assert.DoesNotContain("[PauseButton]", Screen());
		Assert.Contains("ScoreText: 100", Screen());
		EngineLoop.Run(5f);
		Assert.Null(GameObject.Find("BallTest(Clone)"));

		// A pack goes on with the score; the close item only closes the packs.
		Tap("GetMoreTimeButton");
		Tap("");
		Assert.DoesNotContain("[firstPackButton]", Screen());
		Tap("GetMoreTimeButton");
		Tap("firstPackButton");
		EngineLoop.Run(1f);
		Assert.Contains("TimeText: 14", Screen());
		Assert.Contains("TimeScoreText: 100", Screen());
		Bat();
		Assert.Contains("BallsHitText: 2", Screen());
		Assert.Contains("TimeScoreText: 200", Screen());
		TimeUp();

		Tap("RetryButton");
		EngineLoop.Run(1f);
		Assert.Contains("TimeText: 59", Screen());
		Assert.Contains("TimeScoreText: 0", Screen());
		Assert.Contains("BallsHitText: 0", Screen());
		TimeUp();

		Tap("MenuButton");
		Assert.Contains("[PlayButton]", Screen());
		Tap("TimeAttackButton");
		Tap("BackButton");
		Assert.Contains("[PlayButton]", Screen());
		Assert.DoesNotContain("[IndiaButton]", Screen());
	}

	[Fact]
	public void PauseHoldsTheClockRestartIsAFreshTimedGameQuitLeaves()
	{
		PlayIndia();
		Bat();
		Tap("PauseButton");
		List<string> screen = Screen();
		EngineLoop.Run(3f);
		// This is the TimeText line read before the 3 s wait; finding it unchanged shows the clock
		// held while paused.
		Assert.Contains(screen.Find(delegate(string s) { return s.StartsWith("TimeText"); }), Screen());
		Tap("RestartButton");
		EngineLoop.Run(1f);
		Assert.Contains("TimeText: 59", Screen());
		Assert.Contains("TimeScoreText: 0", Screen());
		Assert.DoesNotContain("[ReplayLevel]", Screen());
		Tap("PauseButton");
		Tap("QuitButton");
		EngineLoop.Run(2f);
		Assert.Contains("[PlayButton]", Screen());
		// A missing TimeText object shows that quitting left the timed play screen.
		Assert.Null(GameObject.Find("TimeText"));
	}
}
