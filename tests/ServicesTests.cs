/*
 * Checks the mute of the effects player and the native store bridge. The coin pack test uses the
 * helpers in ShopTests. It sets the static PurchasesPaid flag only inside try/finally, so a
 * failing tap cannot leave a paying store for the tests that follow; those tests run one at a
 * time.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Sound and the native bridge.
/// </summary>
public class ServicesTests
{
	[Fact]
	public void EffectsPlayOnlyWhileTheirPlayerIsUnmuted()
	{
		Play.Cricket(Play.NewPrefs());
		SoundManager.Instance.mSoundFXPlayer.SetMute(true);
		SoundManager.Instance.PlaySFX("SpinWheel");
		Assert.DoesNotContain("SpinWheel", AudioSource.Played);
		SoundManager.Instance.mSoundFXPlayer.SetMute(false);
		SoundManager.Instance.PlaySFX("SpinWheel");
		// An unknown clip name plays nothing. The menu tune is filtered out because it plays on
		// its own at start.
		SoundManager.Instance.PlaySFX("NoSuchClip");
		Assert.Equal(new string[] { "SpinWheel" }, AudioSource.Played.FindAll(delegate(string c) { return c != "Westindies Game Over Tune"; }).ToArray());
	}

	[Fact]
	public void ACoinPackIsPaidOnlyWhenTheTestSaysSo()
	{
		string prefs = Play.NewPrefs();
		ShopTests.OpenShop(prefs, 0);
		ShopTests.Tap("Coin1BG");
		// An unpaid purchase reports false and changes neither the coins, the ads text nor the
		// Cricket pref.
		Assert.Equal("native: InAppConsumable 1 -> false", Native.NativeServices.Requests[Native.NativeServices.Requests.Count - 1]);
		Assert.True(ShopTests.Shows("CoinText: 200") && ShopTests.Shows("RemoveAdsText: Any coin pack removes the ads"));
		Assert.Equal(0, PlayerPrefs.GetInt("Cricket"));
		try
		{
			Native.NativeServices.PurchasesPaid = true;
			ShopTests.Tap("Coin1BG");
		}
		finally
		{
			Native.NativeServices.PurchasesPaid = false;
		}
		// A paid first pack adds 1000 coins (200 becomes 1200), removes the ads text and sets the
		// Cricket pref to 1. Reopening the shop shows that both were saved.
		Assert.True(ShopTests.Shows("CoinText: 1200") && !ShopTests.Shows("RemoveAdsText: Any coin pack removes the ads"));
		Assert.Equal(1, PlayerPrefs.GetInt("Cricket"));
		ShopTests.OpenShop(prefs, 0);
		Assert.True(ShopTests.Shows("CoinText: 1200") && !ShopTests.Shows("RemoveAdsText: Any coin pack removes the ads"));
	}
}
