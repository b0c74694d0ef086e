/*
 * Plays levels through the real menus and calls the level and result methods directly. OpenLevel
 * and Tap go through the menus as a player would, Bat and NextBall time swipes against the thrown
 * ball, and Level builds and starts a level the way the loading screen's Play does. The tests then
 * compare screen text, GameManager and GUIHandler fields, and the stars, best score and coins kept
 * in PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GamePlayTests
{
	/// <summary>
	/// World points that Bat aims at: each is turned into a screen point, and the swipe ends there.
	/// </summary>
	static readonly Vector3 P1 = new Vector3(0, 5, 25), P4 = new Vector3(-4, 9, 25);

	/// <summary>
	/// From the menu, as a player: the country on the tray (India bought before), a level of its
	/// first pack, maybe a bomb, Play; then time until the loaded screen offers the start.
	/// </summary>
	static void OpenLevel(string prefs, string country, string levelButton, bool buyBomb)
	{
		Play.Cricket(prefs);
		// India only counts as bought at a start, so the game is started a second time after
		// setting it.
		PlayerPrefs.SetInt("IndiaStatus", 1);
		Play.Cricket(prefs);
		EngineLoop.Run(1.5f);
		// IndiaPlay needs two right-to-left swipes at screen height 320 to bring it onto the tray,
		// with 2 seconds after each; other countries need none.
		for(int i = 0; i < (country == "IndiaPlay" ? 2 : 0); i++)
		{
			EngineLoop.Swipe(600, 320, 300, 320);
			EngineLoop.Run(2);
		}
		Tap(country);
		Tap(levelButton);
		if(buyBomb)
			Tap("BombPowerUpButton");
		Tap("PlayButton");
		EngineLoop.Run(1.5f);
	}

	static void Tap(string name)
	{
		// A failed tap fails the test with the button's name as the message, instead of going on
		// in the wrong screen.
		Assert.True(EngineLoop.Tap(name), name);
		EngineLoop.Run(0.4f);
	}

	/// <summary>
	/// Swipes up at the target while the next ball drops toward the pitch, so the swing meets it.
	/// </summary>
	static void Bat(Vector3 target)
	{
		NextBall();
		// The swing is started only once the ball is at or below -0.5 in y, so it meets the ball
		// near the pitch.
		while(GameObject.Find("BallTest(Clone)").transform.position.y > -0.5f)
			EngineLoop.Step();
		Vector3 p = Camera.main.WorldToScreenPoint(target);
		// Swipes up from screen height 100 to the target's screen point, at the target's x.
		EngineLoop.Swipe(p.x, 100, p.x, p.y);
		EngineLoop.Run(2f);
	}

	static void NextBall()
	{
		// Waits first for the current ball to go and then for a new one, so it never returns the
		// ball already in play; with no ball in play the first loop ends at once.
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
		OpenLevel(Play.NewPrefs(), "IndiaPlay", "Level1Button", true);
		Assert.Contains("Objective Text: Score 700 runs in 10 balls", Screen());
		Tap("StartButton");
		Assert.Contains("BombCountText: 1", Screen());
		Tap("BombButton");
		Assert.Contains("PowerUpTypeText: BOMB", Screen());
		Assert.Contains("BombCountText: 0", Screen());

		// The bomb lands on the 100 and takes the kite (200) and the three extra balls with it.
		Bat(P1);
		Assert.Contains("ScoreText: 300", Screen());
		Assert.Contains("BallText: 12", Screen());
		// This ball gets no swing, so it only costs one ball and adds no score.
		NextBall();
		EngineLoop.Run(4f);
		Assert.Contains("BallText: 11", Screen());
		Assert.Contains("ScoreText: 300", Screen());
		NextBall();
		Assert.Contains("ProgressText: Progress  :  42%", Screen());
	}

	[Fact]
	public void PauseStopsPlayResumeGoesOnRestartReplaysQuitLeaves()
	{
		OpenLevel(Play.NewPrefs(), "IndiaPlay", "Level1Button", false);
		Tap("StartButton");
		NextBall();
		Tap("PauseButton");
		Assert.Contains("ObjectiveText: Score 700", Screen());
		Vector3 ball = GameObject.Find("BallTest(Clone)").transform.position;
		EngineLoop.Run(2f);
		Assert.Equal(ball, GameObject.Find("BallTest(Clone)").transform.position);
		// With the pause menu open, back closes it and play goes on, so the ball moves again.
		EngineLoop.Back();
		EngineLoop.Run(0.3f);
		Assert.DoesNotContain("[ResumeButton]", Screen());
		Assert.NotEqual(ball, GameObject.Find("BallTest(Clone)").transform.position);

		// A second back opens the pause menu, which is why the ResumeButton tap below must
		// succeed.
		EngineLoop.Back();
		EngineLoop.Run(0.3f);
		Tap("ResumeButton");
		Assert.DoesNotContain("[ResumeButton]", Screen());
		Tap("PauseButton");
		Tap("RestartButton");
		Assert.Contains("[ReplayLevel]", Screen());
		Assert.Null(GameObject.Find("BallTest(Clone)"));
		Tap("ReplayLevel");
		Assert.Equal(165, GameManager.instance.scrPlayerManager.GetTotalCoinStatus());
		EngineLoop.Run(1.5f);
		Tap("StartButton");
		Assert.Contains("BallText: 10", Screen());
		Tap("PauseButton");
		Tap("QuitButton");
		// Quitting removes the level object and brings back the menu.
		Assert.Null(GameObject.Find("INDStreet(Clone)"));
		Assert.DoesNotContain("[PauseButton]", Screen());
		Assert.Contains("[PlayButton]", Screen());
	}

	[Fact]
	public void GoalsReachedWinAndNoBallsLeftFails()
	{
		string prefs = Play.NewPrefs();
		OpenLevel(prefs, "IndiaPlay", "Level1Button", true);
		GameManager.instance.scrPlayerManager.ActivateAndUnlockBat("Striker");
		GameManager.instance.scrPlayerManager.ActivateAndUnlockBat("Striker");
		Tap("StartButton");
		Tap("BombButton");
		Bat(P1);
		Bat(P1);
		Assert.Contains("MultiplierText: X2", Screen());
		Bat(P4);
		Assert.Contains("RoundCompletionText: ROUND SUCCESSFULLY COMPLETED", Screen());
		EngineLoop.Run(2.5f);
		List<string> screen = Screen();
		// 900 runs plus a 90 bat bonus gives the total of 990, which is also kept as level 61's
		// best score with one star.
		Assert.Contains("CurrentScoreText: Current Score : 900", screen);
		Assert.Contains("BatBonusText: Bat Bonus : 90", screen);
		Assert.Contains("TotalScoreText: Score : 990", screen);
		Assert.Contains("CoinEarnedText: 40", screen);
		Assert.Contains("CoinText: 210", screen);
		Assert.Contains("[Star1]", screen);
		Assert.DoesNotContain("[Star2]", screen);
		Assert.Equal(1, PlayerPrefs.GetInt("Level61Stars"));
		Assert.Equal(990, PlayerPrefs.GetInt("Level61BestScore"));

		Tap("NextButton");
		Assert.Contains("[NextLevel]", Screen());
		Tap("NextLevel");
		EngineLoop.Run(1.5f);
		Assert.Contains("Objective Text: Score 800 runs in 10 balls", Screen());
		Tap("StartButton");
		// Nobody bats, so it steps until the round ends with every ball used.
		while(GameObject.Find("RoundCompletionText") == null)
			EngineLoop.Step();
		Assert.Contains("BallText: 0", Screen());
		Assert.Contains("RoundCompletionText: ROUND FAILED", Screen());
		EngineLoop.Run(2.5f);
		screen = Screen();
		Assert.Contains("ScoreText: Score : 0", screen);
		Assert.Contains("ProgressText: Progress : 0", screen);
		Assert.Contains("TipText: Swipe just before the ball reaches the bat", screen);
		Tap("ReplayButton");
		Assert.Contains("LevelIndexText: Level 2", Screen());
		Assert.Contains("[ReplayLevel]", Screen());
		Tap("HomeButton");
		Assert.Contains("[PlayButton]", Screen());
	}

	/// <summary>
	/// A level of the country built as its level-loading screen's Play builds it, and started.
	/// </summary>
	static GUIHandler Level(int country, int level)
	{
		Play.Cricket(Play.NewPrefs());
		GUIHandler gui = GameManager.instance._sGUIHandler;
		// Sets the scene and level index, builds with replayagain, steps once so the build runs,
		// then switches to GameStart as the StartButton would.
		gui.setSceneIndex(country);
		gui.LevelIndexStatus = level;
		gui.replayagain();
		EngineLoop.Step();
		GameManager.instance.UpdaatingGameStates(eGameStates.GameStart);
		return gui;
	}

	[Fact]
	public void ProgressIsTheMeanOfTheLevelTypesGoals()
	{
		Level(1, 1);
		GameManager game = GameManager.instance;
		game.scoreStatus = 150;
		EngineLoop.Step();
		Assert.Equal(50f, game._ProgressionOfLevel);

		Level(1, 10);
		game = GameManager.instance;
		// Two of the three targets hit give 66 here, a third gives 100.
		game.Cloud9hitStatus = 1;
		game.WindMillhitStatus = 1;
		EngineLoop.Step();
		Assert.Equal(66f, game._ProgressionOfLevel);
		Assert.True(game.BoolLevelAchievedChecked);
		game.CoconuthitStatus = 1;
		EngineLoop.Step();
		Assert.Equal(100f, game._ProgressionOfLevel);
		Assert.False(game.BoolLevelAchievedChecked);

		// Reach x3: the multiplier starts at 1 and each multiplier bonus adds 1; scores count it.
		Level(3, 65);
		game = GameManager.instance;
		EngineLoop.Step();
		Assert.Equal(33f, game._ProgressionOfLevel);
		// With the added multiplier a score of 100 counts twice and becomes 200.
		game.IncrementScoreMultiplier = 1;
		game.scoreStatus = 100;
		EngineLoop.Step();
		Assert.Equal(66f, game._ProgressionOfLevel);
		Assert.Equal(200, game.scoreStatus);
	}

	[Fact]
	public void StarsComeFromTheScoreAndCoinsFromTheFirstOrReplayTable()
	{
		GUIHandler gui = Level(3, 61);
		// Each result gives its stars and coins: 1000 gives one star and 40 coins, 1400 three
		// stars and 60, 1100 two stars and 40; the saved stars and best score stay at the highest,
		// 3 and 1400.
		gui.setLevelResult(1000);
		Assert.Equal(1, gui.CurrentLevelStarAchieved);
		Assert.Equal(40, gui.CurrentLevelCoin);
		gui.setLevelResult(1400);
		Assert.Equal(3, gui.CurrentLevelStarAchieved);
		Assert.Equal(60, gui.CurrentLevelCoin);
		gui.setLevelResult(1100);
		Assert.Equal(2, gui.CurrentLevelStarAchieved);
		Assert.Equal(40, gui.CurrentLevelCoin);
		Assert.Equal(3, PlayerPrefs.GetInt("Level61Stars"));
		Assert.Equal(1400, PlayerPrefs.GetInt("Level61BestScore"));
		Assert.Equal(340, GameManager.instance.scrPlayerManager.GetTotalCoinStatus());
	}

	[Fact]
	public void BallsAndPowerUpsAreCounted()
	{
		Play.Cricket(Play.NewPrefs());
		GUIHandler gui = GameManager.instance._sGUIHandler;
		gui.setSceneIndex(3);
		gui.LevelIndexStatus = 71;
		// Bought before replayagain builds the level, so the level starts with 2 bombs while the
		// level selection count shows 1.
		gui.AddBombPowerUp();
		gui.replayagain();
		GameManager game = GameManager.instance;
		Assert.Equal(2, game.BombAvailableLevel);
		Assert.Equal(1, game.SplitterAvailableLevel);
		Assert.Equal(1, gui.GetBombAvailableInLevelSelection());
		// Choosing the splitter for the next ball uses one of the level's splitters.
		game.SettingNextBallPowerUp(POWERUPTYPE.SPLITTER);
		Assert.Equal(0, game.SplitterAvailableLevel);
		Assert.Equal(POWERUPTYPE.SPLITTER, game.SetPowerUpType);
		Assert.Equal("SPLITTER", game.PowerUpTypeText);
		game.SettingNextBallPowerUp(POWERUPTYPE.NOTHING);
		Assert.Equal(POWERUPTYPE.NOTHING, game.SetPowerUpType);

		game.UpdaatingGameStates(eGameStates.GameStart);
		// With the three added balls the level has 15 in all: 14 thrown leaves 1, and 15 ends the
		// round as failed.
		game.AddBall(3);
		game._BallThrownCount = 14;
		game.RemainingBallCalculation();
		Assert.Contains("BallText: 1", Screen());
		game._BallThrownCount = 15;
		game.RemainingBallCalculation();
		EngineLoop.Run(0.1f);
		Assert.Contains("RoundCompletionText: ROUND FAILED", Screen());
	}

	[Fact]
	public void LevelOnesFirstBonusGetsTheTutorialArrowUntilItGoes()
	{
		Level(1, 1);
		EngineLoop.Run(1f);
		// Near only needs the arrow within 1.5 units of that point, not an exact match.
		Assert.Equal(new Vector3(0, 7.5f, 25), GameObject.Find("TutorialArrow(Clone)").transform.position, new Near());
		EngineLoop.Run(9f);
		Assert.Null(GameObject.Find("TutorialArrow(Clone)"));
	}

	/// <summary>
	/// Two secondary sets of one object each, which the level brings as its main sets come.
	/// </summary>
	[Fact]
	public void LevelBonusesGrowToTheirShapeAndSecondarySetsComeInTurn()
	{
		Level(1, 1);
		// The main scoring object is given an odd scale; the loop below expects every main object
		// made from it to end up at that scale.
		GameManager.instance._sBonusObjectsCreator._gscoringGameObject.transform.localScale = new Vector3(1, 2, 2);
		LevelsHandler levels = GameManager.instance.sLevelHandler;
		levels.Secondary_Dynamic_Collectables.Set_Of_Collectables.Clear();
		for(int i = 0; i < 2; i++)
		{
			COLLECTABLE_PROPS prop = new COLLECTABLE_PROPS();
			prop.eBonusValue = new List<BONUSAMOUNTTYPE>(new BONUSAMOUNTTYPE[] { BONUSAMOUNTTYPE._5000score });
			prop._GeneratingPoint = new List<Transform>(new Transform[] { levels.transform.Find("P4") });
			SET_OF_COLLECTABLES set = new SET_OF_COLLECTABLES();
			set._InitialDelay = 0.1f;
			set._LifeTimeOfCollectable = 50;
			set._SecondaryBonusAnimType = eSecondaryBonusAnimType.FloatingUpDown;
			set.Collectable_Props = new List<COLLECTABLE_PROPS>(new COLLECTABLE_PROPS[] { prop });
			levels.Secondary_Dynamic_Collectables.Set_Of_Collectables.Add(set);
		}
		levels.GamePlayEvent();
		EngineLoop.Run(3f);
		int secondary = 0;
		// Renaming each object found lets Find give the next one, so every scoring object is
		// counted once.
		for(GameObject g = GameObject.Find("ScoringObject(Clone)"); g != null; g = GameObject.Find("ScoringObject(Clone)"))
		{
			g.name = "Counted";
			if(g.transform.GetChild(0).GetComponent<BonusObjectHandler>()._eObjType == ObjType.SecondBonusObjects)
				secondary++;
			else
				Assert.Equal(new Vector3(1, 2, 2), g.transform.localScale);
		}
		// Each set ends once its object is out, so the first comes again after the second.
		Assert.Equal(3, secondary);
	}

	/// <summary>
	/// Treats two vectors as equal when they are less than 1.5 units apart.
	/// </summary>
	class Near : IEqualityComparer<Vector3>
	{
		public bool Equals(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude < 1.5f;
		}

		/// <summary>
		/// A hash that is the same for every vector keeps hashing in line with this distance-based
		/// Equals, since nearby vectors must hash alike.
		/// </summary>
		public int GetHashCode(Vector3 v)
		{
			return 0;
		}
	}
}
