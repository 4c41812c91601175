/*
 * Covers the menu scenes reached through Open: the level panels of scene 3 in story and survival
 * mode, and the gun shop of scene 4 with its buying, selecting and drag-to-turn gun. Progress and
 * money come from the Levels, SurvivalLevel, CurrentCash and GunN keys in PlayerPrefs, set before
 * Open.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void StoryPanelUnlocksReachedLevelsAndHighlightsThePick ()
	{
		// With Levels at 2, level 3 is unlocked and picked, one past the stored count, while level
		// 4 stays locked.
		PlayerPrefs.SetInt ("Levels", 2);
		Open (3);
		Assert.True (Shown ("Level 3 Unlocked"));
		Assert.False (Shown ("Level 3 Locked"));
		Assert.True (Shown ("Level 4 Locked"));
		Assert.True (Shown ("Level 3 Highlight"));
		Do ("onClickLevel 2");
		Assert.Equal (2, StaticSctipt.LevelSelected);
		Assert.True (Shown ("Level 2 Highlight"));
		Assert.False (Shown ("Level 3 Highlight"));
		Do ("onClickNext");
		Assert.Equal (4, Scene);
	}

	[Fact]
	public void SurvivalPanelPreselectsTheNextWaveAndStopsAtItsBounds ()
	{
		// SurvivalLevel 6 preselects wave 7 with Next hidden, so 7 is the top; six Previous
		// presses reach wave 1, where Previous hides.
		PlayerPrefs.SetInt ("SurvivalLevel", 6);
		Open (3, "SurvivalMode");
		Assert.Equal ("0      0      7", TextOf ("Wave"));
		Assert.False (Shown ("Next Wave"));
		for (int i = 0; i < 6; i++)
			Do ("OnClickPrevious");
		Assert.Equal (1, StaticSctipt.SurvivalSelectedLevel);
		Assert.False (Shown ("Previous Wave"));
		Do ("OnClickNext");
		Assert.Equal ("0      0      2", TextOf ("Wave"));
		Assert.True (Shown ("Previous Wave"));
		Do ("OnClickBack");
		Assert.Equal (2, Scene);
	}

	[Fact]
	public void GunShopSellsLockedGunsForEnoughCashAndSelectsOne ()
	{
		PlayerPrefs.SetInt ("CurrentCash", 200000);
		Open (4);
		Assert.False (Shown ("Previous Gun"));
		Do ("OnClickNext");
		Assert.True (Shown ("Gun 1"));
		Assert.Equal ("150000", TextOf ("Price"));
		Assert.True (Shown ("Lock"));
		Do ("OnClickBuy", "OnClickBuyYes");
		Assert.Equal (1, PlayerPrefs.GetInt ("Gun1"));
		// 200000 minus the 150000 price leaves 50000, too little for gun 2, so that purchase
		// leaves both Gun2 and the cash unchanged.
		Assert.Equal (50000, PlayerPrefs.GetInt ("CurrentCash"));
		Assert.False (Shown ("Lock"));
		Do ("OnClickNext", "OnClickBuy", "OnClickBuyYes");
		Assert.True (Shown ("Insufficient Cash"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Gun2"));
		Assert.Equal (50000, PlayerPrefs.GetInt ("CurrentCash"));
		Do ("OnClickInsufficientOK", "OnClickPrevious");
		Assert.True (Shown ("Gun 1"));
		Assert.False (Shown ("Lock"));
		Do ("OnClickSelect");
		Assert.Equal (5, Scene);
		// No network has an ad, so the interstitial falls back to the local ad.
		Assert.True (StaticSctipt.showLocalAd);
	}

	[Fact]
	public void ADragTurnsTheGunAndStopsItsOwnTurning ()
	{
		Open (4);
		Transform gun = Find ("Gun 0").transform;
		Do ("1");
		// After the "1" step the gun has turned by itself, moving its forward vector away from
		// world forward.
		Vector3 turning = gun.rotation * Vector3.forward;
		Assert.True (Vector3.Distance (turning, Vector3.forward) > 0.1f);
		Do ("drag 10");
		Vector3 dragged = gun.rotation * Vector3.forward;
		// A drag of 10 adds a -15 degree turn about the vertical axis, and the following step
		// shows the gun has stopped turning by itself.
		Assert.True (Vector3.Distance (Quaternion.Euler (0, -15, 0) * turning, dragged) < 1e-4);
		Do ("1");
		Assert.Equal (dragged, gun.rotation * Vector3.forward);
	}
}
