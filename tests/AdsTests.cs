/*
 * Checks how the ad manager picks among AdMob, Unity Ads, AdColony and Chartboost by toggling each
 * network's static adsReady flag, which the Play base constructor clears before every test. Ready
 * maps a network name to its flag. FallsBack drives a fetch and show pair through a fixed order,
 * reading the last printed line of screen to see which network served. The other tests cover the
 * banner that scene 4 prints as shown and hidden, the rewarded video callbacks for every network
 * in turn, and a skipped Unity Ads video.
 */
using System;
using System.Linq;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using Xunit;

public class AdsTests : Play
{
	/// <summary>
	/// Names not matched by a case fall to the default and set the Chartboost flag, so "Chartboost"
	/// itself is handled there.
	/// </summary>
	static void Ready (string network, bool ready)
	{
		switch (network) {
		case "AdMob":
			AdRequest.adsReady = ready;
			break;
		case "Unity Ads":
			Advertisement.adsReady = ready;
			break;
		case "AdColony":
			AdColony.adsReady = ready;
			break;
		default:
			Chartboost.adsReady = ready;
			break;
		}
	}

	// Each network in turn shows the slot's ad, until none is left and the local ad is flagged.
	void FallsBack (Action fetch, Action show, params string[] order)
	{
		foreach (string network in order)
			Ready (network, true);
		foreach (string network in order) {
			fetch ();
			show ();
			// RemoveEmptyEntries drops the empty piece after a trailing newline, so Last is the
			// newest printed line, and it must begin with the network expected to serve.
			Assert.StartsWith (network, screen.ToString ().Split ('\n', StringSplitOptions.RemoveEmptyEntries).Last ());
			// Clearing this network after its show makes the next one in order the first ready
			// network on the following fetch.
			Ready (network, false);
		}
		// The local-ad flag must stay false while any network was ready; only the fetch and show
		// after every network is cleared sets it.
		Assert.False (StaticSctipt.showLocalAd);
		fetch ();
		show ();
		Assert.True (StaticSctipt.showLocalAd);
	}

	[Fact]
	public void InterstitialsFallBackNetworkByNetworkToTheLocalAd ()
	{
		Host.Start ();
		FallsBack (AdsManagerKG.FetchStaticInterstitial, AdsManagerKG.ShowStaticInterstitial, "AdMob", "Unity Ads", "AdColony", "Chartboost");
		// The first run ends with the local-ad flag set, and the second run asserts it false
		// before its last show, so it is reset here.
		StaticSctipt.showLocalAd = false;
		// The video interstitial tries Unity Ads before AdMob, the reverse of the static
		// interstitial's order.
		FallsBack (AdsManagerKG.FetchVideoInterstitial, AdsManagerKG.ShowVideoInterstitial, "Unity Ads", "AdMob", "AdColony", "Chartboost");
	}

	[Fact]
	public void BannerFetchedAtTheIntroIsShownAndHiddenByTheScreens ()
	{
		AdRequest.adsReady = true;
		Open (4);
		Assert.Contains ("AdMob banner shown", screen.ToString ());
		Assert.DoesNotContain ("AdMob banner hidden", screen.ToString ());
		Do ("OnClickSelect");
		Assert.Contains ("AdMob banner hidden", screen.ToString ());
	}

	[Fact]
	public void RewardedVideoCompletionIsRecordedForEachNetwork ()
	{
		// The intro's Start attaches the AdMob reward handler.
		Host.Start ();
		foreach (string network in new [] { "AdColony", "Unity Ads", "Chartboost", "AdMob" }) {
			Ready (network, true);
			AdsManagerKG.FetchRewardedVideoInterstitial ();
			AdsManagerKG.CheckRewardedVideoInterstitialAvailablity ();
			Assert.True (AdsManagerKG.rewardedVideoAvailability);
			// Both flags are cleared before each show, so every pass proves its own network's
			// callback rather than one left from the pass before.
			AdsManagerKG.rewardedVideoCompleted = AdsManagerKG.rewardedVideoCallBackReturned = false;
			AdsManagerKG.ShowRewardedVideoInterstitial ();
			Do ("0.02");
			Assert.True (AdsManagerKG.rewardedVideoCompleted, network);
			Assert.True (AdsManagerKG.rewardedVideoCallBackReturned);
			Ready (network, false);
		}
		// Every network was made unready at the end of its pass, so no rewarded video is
		// available.
		AdsManagerKG.CheckRewardedVideoInterstitialAvailablity ();
		Assert.False (AdsManagerKG.rewardedVideoAvailability);
	}

	[Fact]
	public void SkippedUnityAdsVideoIsNotCompleted ()
	{
		Host.Start ();
		Advertisement.adsReady = true;
		// Play sets result back to Finished for each test, so only this test sees a skipped video;
		// the callback still arrives but completion stays false.
		Advertisement.result = ShowResult.Skipped;
		AdsManagerKG.ShowRewardedVideoInterstitial ();
		Do ("0.02");
		Assert.True (AdsManagerKG.rewardedVideoCallBackReturned);
		Assert.False (AdsManagerKG.rewardedVideoCompleted);
	}
}
