using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GamePlayTests
{
	static readonly Vector3 P1 = new Vector3(0, 5, 25), P4 = new Vector3(-4, 9, 25);

	/// <summary>
	/// Opens a level's loading screen from the country's level selection (level selection opened
	/// as the menu's Play does) and runs until its loaded screen offers the start.
	/// </summary>
	static void OpenLevel(string prefs, int country, string levelButton, bool buyBomb)
	{
		Play.Cricket(prefs);
		GameManager.instance._sGUIHandler.setSceneIndex(country);
		GameManager.instance._sGUIHandler._MainScreenManager.LoadScreen("LevelSelectionScreen");
		EngineLoop.Run(0.5f);
		Tap(levelButton);
		if(buyBomb)
			Tap("BombPowerUpButton");
		Tap("PlayButton");
		EngineLoop.Run(1.5f);
	}

	static void Tap(string name)
	{
		Assert.True(EngineLoop.Tap(name), name);
		EngineLoop.Run(0.4f);
	}

	/// <summary>
	/// Swipes up at the target while the next ball drops toward the pitch, so the swing meets it.
	/// </summary>
	static void Bat(Vector3 target)
	{
		NextBall();
		while(GameObject.Find("BallTest(Clone)").transform.position.y > -0.5f)
			EngineLoop.Step();
		Vector3 p = Camera.main.WorldToScreenPoint(target);
		EngineLoop.Swipe(p.x, 100, p.x, p.y);
		EngineLoop.Run(1.5f);
	}

	static void NextBall()
	{
		while(GameObject.Find("BallTest(Clone)") != null)
			EngineLoop.Step();
		while(GameObject.Find("BallTest(Clone)") == null)
			EngineLoop.Step();
	}

	static List<string> Screen()
	{
		return EngineLoop.ScreenText();
	}

	[Fact]
	public void ALevelIsPlayedFromItsLoadingScreen()
	{
		OpenLevel(Play.NewPrefs(), 3, "Level1Button", true);
		Assert.Contains("Objective Text: Score 700 runs in 10 balls", Screen());
		Tap("StartButton");
		Assert.Contains("BombCountText: 1", Screen());
		Tap("BombButton");
		Assert.Contains("PowerUpTypeText: BOMB", Screen());
		Assert.Contains("BombCountText: 0", Screen());

		// The bomb lands on the 100 and takes the kite (200) and the three extra balls with it.
		Bat(P1);
		Assert.Contains("Score: 300", Screen());
		Assert.Contains("Balls: 12", Screen());
		NextBall();
		EngineLoop.Run(4f);
		Assert.Contains("Balls: 11", Screen());
		Assert.Contains("Score: 300", Screen());
		NextBall();
		Assert.Contains("ProgressText: Progress  :  42%", Screen());
	}
}
