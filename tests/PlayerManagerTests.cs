/*
 * Checks what the player manager saves across restarts on one PlayerPrefs file: the coins and
 * spins seeded on a first launch, and the player and bat statuses with their current indices.
 */
using UnityEngine;
using Xunit;

public class PlayerManagerTests
{
	[Fact]
	public void FirstLaunchSeedsCoinsAndSpinsOnce()
	{
		string prefs = Play.NewPrefs();
		Play.Cricket(prefs);
		Assert.Equal(200, GameManager.instance.scrPlayerManager.GetTotalCoinStatus());
		Assert.Equal(3, PlayerPrefs.GetInt("RemainingSpins"));
		Assert.Equal(1, PlayerPrefs.GetInt("ISBonusSpinsActive"));
		// 50 coins are spent from 200. The second start reads 150 back instead of seeding coins
		// again.
		GameManager.instance.scrPlayerManager.SetTotalCoinStatus(eOperation.Substract, 50);

		Play.Cricket(prefs);
		Assert.Equal(150, GameManager.instance.scrPlayerManager.GetTotalCoinStatus());
		Assert.Equal(1, GameManager.instance._scrDataSaveDevice.firstTime);
	}

	[Fact]
	public void PlayersAndBatsStepFromLockedToActiveAndAreKept()
	{
		string prefs = Play.NewPrefs();
		Play.Cricket(prefs);
		PlayerManager players = GameManager.instance.scrPlayerManager;
		// The first call buys the Opener at index 1. The second call makes it active and drops the
		// default at index 0 back to Purchased.
		players.ActivateAndUnlockPlayer("Opener");
		Assert.Equal(eStatus.Purchased, players.Playertype[1].eStatusType);
		players.ActivateAndUnlockPlayer("Opener");
		Assert.Equal(eStatus.Active, players.Playertype[1].eStatusType);
		Assert.Equal(eStatus.Purchased, players.Playertype[0].eStatusType);
		players.ActivateAndUnlockBat("Striker");
		players.ActivateAndUnlockBat("Striker");
		// Activating the Striker bat sets a 10 percent score bonus, which is kept across the
		// restart.
		Assert.Equal(10, players.BatScorePercentage);

		Play.Cricket(prefs);
		players = GameManager.instance.scrPlayerManager;
		Assert.Equal(eStatus.Active, players.Playertype[1].eStatusType);
		Assert.Equal(eStatus.Purchased, players.Playertype[0].eStatusType);
		Assert.Equal(1, players._CurPlayerIndex);
		Assert.Equal(eStatus.Active, players.BatType[2].eStatusType);
		Assert.Equal(eStatus.Purchased, players.BatType[0].eStatusType);
		// A bat that was never bought stays locked after the restart.
		Assert.Equal(eStatus.locked, players.BatType[4].eStatusType);
		Assert.Equal(2, players._CurBatIndex);
		Assert.Equal(10, players.BatScorePercentage);
	}
}
