/*
 * Plays the country street props in the Cricket scene. Street starts the game, fits the bonus
 * creator with plain objects and loads the street prefab. Throw flies a test ball in a straight
 * line, without gravity, into a prop. The tests then read the game's hit counters, the score
 * pop-ups, the clips played and the bonus objects made, which Bonuses collects in order. Street
 * must run first in each test because it sets mGame, which the asserts read.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The country streets: a hit prop scores and reacts, and the chains pay their bonuses.
/// </summary>
public class StreetTests
{
	/// <summary>
	/// Set by Street to the running GameManager.
	/// </summary>
	GameManager mGame;

	/// <summary>
	/// The Cricket scene with the street placed as a level places it, and play started. The score
	/// pop-up ("Pop") and the bonus object ("Bonus", handler inactive) stand in for the core's prefabs.
	/// </summary>
	GameObject Street(string name)
	{
		Play.Cricket(Play.NewPrefs());
		mGame = GameManager.instance;
		mGame._LevelHudHandler = mGame.gameObject.AddComponent<LevelHudHandler>();
		BonusObjectsCreator c = mGame._sBonusObjectsCreator;
		c._gscoreText = new GameObject("Pop");
		c._gscoreText.AddComponent<GUIText>();
		c._gscoringGameObject = new GameObject("Bonus");
		GameObject h = new GameObject("Handler");
		h.transform.parent = c._gscoringGameObject.transform;
		// The handler starts inactive and carries empty bonus properties. Each copy of Bonus
		// therefore has a handler whose bonus kind Bonuses can read.
		h.SetActive(false);
		h.AddComponent<BonusObjectHandler>()._cBONUSPROPERTIES = new BonusObjectHandler.BONUSPROPERTIES();
		c._1000Elements = new BONUSELEMENTS();
		c._gBallon = (GameObject)Resources.Load("Balloon");
		c._gcar = (GameObject)Resources.Load("Car");
		GameObject s = (GameObject)Object.Instantiate(Resources.Load(name));
		// The street is set as the instantiated country before the step that starts its scripts,
		// and GameStartTrigger then starts play.
		mGame._instantiatedCountry = s;
		EngineLoop.Step();
		EventManager.GameStartTrigger();
		return s;
	}

	/// <summary>
	/// A ball off the bat, flying free as the game's split balls do, straight from one point into
	/// another at 25 units a second; time runs until it is there.
	/// </summary>
	static void Throw(Vector3 from, Vector3 to)
	{
		GameObject b = new GameObject("BallTest(Clone)");
		b.transform.position = from;
		b.AddComponent<SphereCollider>().radius = 0.2f;
		// Marks the ball as a split ball, which flies free.
		b.AddComponent<BallScriptTest>().SetForSplitterPower();
		Rigidbody r = b.AddComponent<Rigidbody>();
		r.useGravity = false;
		// At 25 units a second, the 25.3 units from Bat to (-14, 2.5, 22) take about 1.01 s, so
		// time runs about 1.11 s; the extra tenth lets the hit land.
		r.velocity = (to - from).normalized * 25f;
		EngineLoop.Run((to - from).magnitude / 25f + 0.1f);
	}

	/// <summary>
	/// All throws start here, one unit above the origin.
	/// </summary>
	static readonly Vector3 Bat = new Vector3(0, 1, 0);

	/// <summary>The kinds of the bonus objects made since the last call, in order.</summary>
	static string Bonuses()
	{
		string kinds = "";
		// Each copy found is renamed, so the next Find returns another copy and a later call skips
		// the copies already counted.
		for (GameObject g = GameObject.Find("Bonus(Clone)"); g != null; g = GameObject.Find("Bonus(Clone)"))
		{
			g.name = "Counted";
			// The kind is read from the handler under the copy. Kinds are joined by spaces, and
			// with no copies the result is empty.
			kinds += g.transform.GetChild(0).GetComponent<BonusObjectHandler>()._cBONUSPROPERTIES._eBONUSAMOUNTTYPE + " ";
		}
		return kinds.Trim();
	}

	/// <summary>A short throw from 2 units in front, for moving targets.</summary>
	static void Hit(Transform t)
	{
		// Two units at 25 units a second take 0.08 s plus the extra tenth, short enough that a
		// moving target is still there.
		Throw(t.position - new Vector3(0, 0, 2), t.position);
	}

	[Fact]
	public void SAHotelAndCylinderHitsScore()
	{
		GameObject s = Street("SAStreet");
		Throw(Bat, new Vector3(-14, 2.5f, 22));
		Assert.Equal(100, mGame.scoreStatus);
		Assert.Contains("Pop(Clone): 100", EngineLoop.ScreenText());
		Assert.Contains("April 1-Cricket sfx- west indies -ball hit on tent", AudioSource.Played);
		// The shake runs in seconds: a few steps after the hit it is well within its one-second clip.
		Assert.InRange(s.transform.Find("HotelAnimator").animation["HotelShake"].time, 0.05f, 0.5f);
		Throw(Bat, new Vector3(5, 0.75f, 15.5f));
		// The cylinder hit counts as a barrel hit on the manager and as a cylinder on the street,
		// and the cylinder named Cylinder2 is gone afterwards.
		Assert.Equal(1, mGame.BarrelhitStatus);
		Assert.Equal(1, s.GetComponent<SAStreetHandler>().CylinderCountStatus);
		Assert.Contains("April 1-Cricket sfx- west indies- blast", AudioSource.Played);
		Assert.Null(s.transform.Find("Cylinders/Cylinder2"));
	}

	[Fact]
	public void SACloud9ChainPaysOnTheSixthBoard()
	{
		GameObject s = Street("SAStreet");
		SAStreetHandler street = s.GetComponent<SAStreetHandler>();
		Transform boards = s.transform.Find("Cloud9");
		for (int i = 0; i < 5; i++)
			Throw(Bat, boards.GetChild(i).position);
		// Five boards raise the street's count without making any bonus.
		Assert.Equal(5, street.Cloud9CountStatus);
		Assert.Contains("Pop(Clone): 500", EngineLoop.ScreenText());
		Assert.Equal("", Bonuses());
		// The sixth board pays. The manager's chain count goes to 1, the street's count goes back
		// to 0, and a 10000-score and a 5-balls bonus appear.
		Throw(Bat, boards.GetChild(5).position);
		Assert.Equal(1, mGame.Cloud9hitStatus);
		Assert.Equal(0, street.Cloud9CountStatus);
		Assert.Equal("_10000score _Add5Balls", Bonuses());
	}

	[Fact]
	public void SAMillBladesChainThenTheBareHubPays()
	{
		GameObject s = Street("SAStreet");
		Transform hub = s.transform.Find("Windmill/FanCenter");
		// The first blade hit counts the windmill on the manager.
		Hit(hub.GetChild(0));
		Assert.Equal(1, mGame.WindMillhitStatus);
		Assert.Contains("April 1-Cricket sfx- west indies -ball hit wheal of wind mill", AudioSource.Played);
		Hit(hub.GetChild(0));
		Hit(hub.GetChild(0));
		Assert.Equal("", Bonuses());
		// The fourth hit on child 0 brings the count to 4 and makes four bonuses, where the
		// earlier hits made none.
		Hit(hub.GetChild(0));
		Assert.Equal(4, s.GetComponent<SAStreetHandler>().MillFanCountStatus);
		Assert.Equal("_ScoreMultiplier _Add3Balls _ScoreMultiplier _Add3Balls", Bonuses());
		// Hitting the hub after the blades makes a 1000-score bonus.
		Hit(hub);
		Assert.Equal("_1000score", Bonuses());
	}

	[Fact]
	public void SAShipBoxesOpenTheTreasureBox()
	{
		Transform ship = Street("SAStreet").transform.Find("ShipAnimation/ship01/ship");
		// One box and the bonus element are not enough to bring the treasure box.
		Hit(ship.Find("RotatorBox1"));
		Hit(ship.Find("BonusElement1"));
		Assert.Null(GameObject.Find("SATreasureBox(Clone)"));
		// After the second box, hitting the bonus element again brings the treasure box within a
		// second. Hitting the box makes two 1000-score bonuses.
		Hit(ship.Find("RotatorBox2"));
		Assert.Equal(1, mGame.SmokeHitStatus);
		Hit(ship.Find("BonusElement1"));
		EngineLoop.Run(1f);
		Hit(GameObject.Find("SATreasureBox(Clone)").transform);
		Assert.Equal("_1000score _1000score", Bonuses());
	}

	[Fact]
	public void SAManTargetWalksOnFromAWaypointOffTheAxesAndScoresWhenHit()
	{
		GameObject s = Street("SAStreet");
		// The waypoint is moved off the axes to x = -7.9. After 3 seconds the man has walked past
		// it, beyond x = -8.5.
		s.transform.Find("HotelAnimator/hotel/HotelWavePoint1").position = new Vector3(-7.9f, 0, 19.2f);
		EngineLoop.Run(3f);
		Transform man = GameObject.Find("SAManTarget(Clone)").transform;
		Assert.True(man.position.x < -8.5f);
		// The ball is thrown from 2 units in front of him and 1 unit up, at his body.
		Throw(man.position + new Vector3(0, 1, -2), man.position + Vector3.up);
		Assert.Contains("Pop(Clone): 100", EngineLoop.ScreenText());
	}

	[Fact]
	public void WIVanLightAndBalloonHitsScore()
	{
		GameObject s = Street("WIStreet");
		Throw(Bat, new Vector3(-15, 3.8f, 16));
		Assert.Equal(1, mGame.GellatoChainhitStatus);
		Assert.Contains("Pop(Clone): 200", EngineLoop.ScreenText());
		Assert.Contains("April 2- sfx- south africa-ball hit on van", AudioSource.Played);
		// Two seconds after the van hit, its first light is off.
		EngineLoop.Run(2f);
		Assert.False(s.transform.Find("GelatoVan/Light1").gameObject.activeSelf);
		// Two hits on the blimp count it once on the manager, pop 150 and show a multiplier of 2.
		Hit(GameObject.Find("Balloon(Clone)/Blimp").transform);
		Hit(GameObject.Find("Balloon(Clone)/Blimp").transform);
		Assert.Equal(1, mGame.BlimphitStatus);
		Assert.Contains("Pop(Clone): 150", EngineLoop.ScreenText());
		Assert.Contains("MultiplierCounter: 2", EngineLoop.ScreenText());
	}

	[Fact]
	public void WIOrlandoRowPaysOnTheThirdHouse()
	{
		GameObject s = Street("WIStreet");
		// Two houses count the chain once without a bonus, and the third house pays.
		Throw(Bat, s.transform.Find("HouseA1").position + Vector3.up * 3);
		Throw(Bat, s.transform.Find("HouseA2").position + Vector3.up * 3);
		Assert.Equal(1, mGame.Orlando2ChainhitStatus);
		Assert.Equal("", Bonuses());
		Throw(Bat, s.transform.Find("HouseA3").position + Vector3.up * 3);
		Assert.Equal("_Add3Balls _ScoreMultiplier", Bonuses());
		// The houses stay in the scoring state right after paying and are in the destroying state
		// 1.5 seconds later.
		Assert.Equal(ScoringObjectsUtiliser.ObjectsState._scoringState, s.transform.Find("HouseA1").GetComponent<OrlandoHandler>()._objectsState);
		EngineLoop.Run(1.5f);
		Assert.Equal(ScoringObjectsUtiliser.ObjectsState._destroyingstate, s.transform.Find("HouseA3").GetComponent<OrlandoHandler>()._objectsState);
	}

	[Fact]
	public void WIGelatoChainBringsTheConeWhichResetsTheLights()
	{
		Transform van = Street("WIStreet").transform.Find("GelatoVan");
		// The six lights pay a 5-balls bonus and bring the cone.
		for (int i = 1; i <= 6; i++)
			Throw(Bat, van.Find("Light" + i).position);
		Assert.Equal("_Add5Balls", Bonuses());
		Throw(Bat, GameObject.Find("WICone(Clone)").transform.position + Vector3.up);
		Assert.Equal("_1000score _1000score", Bonuses());
		Assert.Contains("Pop(Clone): 200", EngineLoop.ScreenText());
		// Half a second after its hit, the cone is gone and the van's lights are on again.
		EngineLoop.Run(0.5f);
		Assert.Null(GameObject.Find("WICone(Clone)"));
		Assert.True(van.Find("Light1").gameObject.activeSelf);
	}

	[Fact]
	public void WIManTargetsPayMoreInTurnThenANewGroupRises()
	{
		Transform spawner = Street("WIStreet").transform.Find("ManTargets");
		// 2.5 seconds let the first group of men rise.
		EngineLoop.Run(2.5f);
		// Off the origin, the next group rises under the spots' places in the world.
		spawner.position = new Vector3(0, 0, 1);
		for (int i = 1; i <= 3; i++)
		{
			// For i = 1, 2 and 3 the ball goes to x = -3, 0 and 3 at z = 34. Each man in turn pops
			// 100 more than the last: 100, 200, 300.
			Throw(Bat, new Vector3(3 * i - 6, 1, 34));
			Assert.Contains("Pop(Clone): " + i * 100, EngineLoop.ScreenText());
		}
		// The next group rises within 2.5 seconds, and its man is asserted at z = 37.
		EngineLoop.Run(2.5f);
		Assert.Equal(37, GameObject.Find("WIManTarget(Clone)").transform.position.z);
		Assert.Contains("April 1-Cricket sfx-west indies & south africa-board men hit", AudioSource.Played);
	}
}
