/*
 * Checks the game-over screen, build index 6, which is opened after a test sets the round's
 * outcome flags in StaticSctipt. Cleared sets up a won story level with fixed kill and head shot
 * counts. The tests then read the summary texts, the CurrentCash and RateUs keys in PlayerPrefs,
 * where each button leads, and which ad panels are shown.
 */
using ChartboostSDK;
using UnityEngine;
using Xunit;

public class GameOverTests : Play
{
	// A won story level with 4 kills, 2 of them head shots.
	static void Cleared (int level)
	{
		// The loss flags are cleared because any of them outranks LevelCleared, as the outcome
		// test shows.
		StaticSctipt.animalHunted = StaticSctipt.animalKilledByLion = StaticSctipt.Attacked = false;
		StaticSctipt.LevelCleared = true;
		StaticSctipt.LevelSelected = level;
		StaticSctipt.killsCountToView = 4;
		StaticSctipt.headShoot = 2;
		Open (6);
	}

	[Fact]
	public void OutcomeTextFollowsItsOrderAndALostRoundPaysNothing ()
	{
		StaticSctipt.animalHunted = false;
		// Attacked and LevelCleared are also set, yet the lion-kill text is shown, so the outcome
		// checks follow a fixed order.
		StaticSctipt.animalKilledByLion = StaticSctipt.Attacked = StaticSctipt.LevelCleared = true;
		Open (6);
		Assert.Equal ("Animal Killed by Lion.", TextOf ("Outcome"));
		Assert.False (Shown ("Mission Summary"));
		Assert.Equal (0, PlayerPrefs.GetInt ("CurrentCash"));
	}

	[Theory]
	[InlineData (3, "Level Cleared", 9140)]
	[InlineData (30, "All Levels Cleared", 57740)]
	public void AClearedLevelShowsItsSummaryAndPaysOnce (int level, string panel, int total)
	{
		Cleared (level);
		Assert.True (Shown (panel));
		Assert.Equal ("4 x 100", TextOf ("Kills x"));
		Assert.Equal ("2 x 220", TextOf ("Head Shots x"));
		Assert.Equal (total.ToString (), TextOf ("Total"));
		// Cash is read only after the "1" step and must equal the total, not a multiple of it, so
		// the pay runs once.
		Do ("1");
		Assert.Equal (total, PlayerPrefs.GetInt ("CurrentCash"));
		Assert.Equal ("x " + total, TextOf ("Cash"));
	}

	/// <summary>
	/// RateUs cases: 0 becomes 1 with no popup, 1 stays 1 and shows the popup, 3 becomes 2, and 4
	/// stays 4.
	/// </summary>
	[Theory]
	[InlineData (0, 1, false)]
	[InlineData (1, 1, true)]
	[InlineData (3, 2, false)]
	[InlineData (4, 4, false)]
	public void RateUsAsksOnlyInItsTurn (int before, int after, bool popup)
	{
		PlayerPrefs.SetInt ("RateUs", before);
		Cleared (3);
		Assert.Equal (after, PlayerPrefs.GetInt ("RateUs"));
		Assert.Equal (popup, Shown ("Rate Us Popup"));
	}

	/// <summary>
	/// From level 3, Next goes to scene 5 with level 4, Retry keeps 3, Select Level goes to scene 3
	/// with 1, and Main Menu goes to scene 1 keeping 3.
	/// </summary>
	[Theory]
	[InlineData ("onClickNext", 5, 4)]
	[InlineData ("onClickRetry", 5, 3)]
	[InlineData ("onClickSelectLevel", 3, 1)]
	[InlineData ("onClickMainMenu", 1, 3)]
	public void ButtonsLeadOn (string button, int scene, int level)
	{
		Cleared (3);
		Do (button);
		Assert.Equal (scene, Scene);
		Assert.Equal (level, StaticSctipt.LevelSelected);
	}

	[Fact]
	public void PromotionAfterAnUnfilledInterstitialAndRemoveAdsOncePaid ()
	{
		// A set local-ad flag makes this screen show the promotion and clear the flag.
		StaticSctipt.showLocalAd = true;
		Cleared (3);
		Assert.True (Shown ("Flying Saucer Ad"));
		Assert.False (StaticSctipt.showLocalAd);
		Do ("OnCloseAd");
		Assert.False (Shown ("Flying Saucer Ad"));
		Assert.True (Shown ("Remove Ads Button"));
		// Ads at 1 marks the removal as paid; after the next step the button is no longer shown.
		PlayerPrefs.SetInt ("Ads", 1);
		Do ("1");
		Assert.False (Shown ("Remove Ads Button"));
	}

	[Fact]
	public void RewardedVideoSaysSorryWithoutAnOfferAndPaysTheLevelsCashOnce ()
	{
		Cleared (3);
		Do ("onClickRewardedVideo");
		Assert.Equal ("Sorry!", TextOf ("Reward Title"));
		// With Chartboost alone ready, the rewarded offer succeeds.
		Chartboost.adsReady = true;
		Do ("onClickRewardedVideo", "1");
		Assert.Equal ("Congrats!", TextOf ("Reward Title"));
		// On top of the level-3 total of 9140 from the cleared-level case, the reward adds 2200 +
		// 3 * 1750 = 7450, once.
		Assert.Equal (9140 + 2200 + 3 * 1750, PlayerPrefs.GetInt ("CurrentCash"));
		Assert.DoesNotContain ("Incomplete", screen.ToString ());
	}
}
