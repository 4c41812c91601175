/*
 * Follows the intro from Host.Start through the splash and the promotion panel, which is skipped
 * when the Ads key is 1. It checks the panel's buttons, their log lines and store link, then the
 * loading text, the move to scene 1 and the menu music playing there.
 */
using UnityEngine;
using Xunit;

public class IntroTests : Play
{
	[Fact]
	public void PromotionPanelLeadsThroughLoadingToTheMenuWithItsMusic ()
	{
		Host.Start ();
		Do ("3.8");
		Assert.False (Shown ("Splash"));
		Assert.True (Shown ("Flying Saucer Ad"));
		Do ("OnCloseAd");
		Assert.Contains ("Flying Saucer Ad / Clicked Later / at INTRO", screen.ToString ());
		Assert.False (Shown ("Flying Saucer Ad"));
		Do ("1.5");
		Assert.Equal ("Loading...", TextOf ("Loading"));
		Do ("2.5");
		Assert.Equal (1, Scene);
		Assert.True (Find ("MenuSound").GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void PaidRemovalOfAdsGoesStraightToLoading ()
	{
		PlayerPrefs.SetInt ("Ads", 1);
		Host.Start ();
		// With Ads set, the step after the splash reaches the loading text with no promotion panel
		// between.
		Do ("3.8", "1.8");
		Assert.False (Shown ("Flying Saucer Ad"));
		Assert.Equal ("Loading...", TextOf ("Loading"));
	}

	[Theory]
	[InlineData ("OnClickAd", "Clicked Ad")]
	[InlineData ("OnClickInstall", "Clicked Install")]
	public void PromotionButtonsLogOpenTheStoreAndStillLoad (string button, string action)
	{
		Host.Start ();
		Do ("3.8", button);
		Assert.Contains ("Flying Saucer Ad / " + action + " / at INTRO", screen.ToString ());
		Assert.Contains ("Opens market://details?id=com.shooting.hunting.games.flying.saucer.galaxy", screen.ToString ());
		Assert.False (Shown ("Flying Saucer Ad"));
		Do ("1.5");
		Assert.Equal ("Loading...", TextOf ("Loading"));
	}
}
