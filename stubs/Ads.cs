// Stands in for the four ad SDKs (Unity Ads, Google Mobile Ads, AdColony, Chartboost) as the game
// calls them. No network is reachable, so no ad is ready unless a test's own call sets a network's
// adsReady; a shown ad is printed, and a shown rewarded ad reports on the next frame, through that
// network's own callback or event, that it was watched to the end.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool adsReady;
		// What a shown video reports; a test may make the player skip it.
		public static ShowResult result = ShowResult.Finished;
		public static bool isSupported => true;
		public static bool isInitialized { get; private set; }
		public static void Initialize (string gameId, bool testMode) => isInitialized = true;
		public static bool IsReady (string placementId = null) => adsReady;

		public static void Show (string placementId, ShowOptions options = null)
		{
			Engine.Print ("Unity Ads shows " + placementId);
			if (options?.resultCallback != null)
				Engine.Later (() => options.resultCallback (result));
		}
	}
}

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public static bool adsReady;

		public class Builder
		{
			public AdRequest Build () => new AdRequest ();
		}
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize ();
	}

	public enum AdPosition { Top, Bottom }

	public class Reward : EventArgs { }

	public class BannerView
	{
		bool loaded;
		public BannerView (string adUnitId, AdSize adSize, AdPosition position) { }
		public void LoadAd (AdRequest request) => loaded = AdRequest.adsReady;

		public void Show ()
		{
			if (loaded)
				Engine.Print ("AdMob banner shown");
		}

		public void Hide ()
		{
			if (loaded)
				Engine.Print ("AdMob banner hidden");
		}

		public void Destroy () => loaded = false;
	}

	public class InterstitialAd
	{
		bool loaded;
		public InterstitialAd (string adUnitId) { }
		public void LoadAd (AdRequest request) => loaded = AdRequest.adsReady;
		public bool IsLoaded () => loaded;

		// An interstitial shows once.
		public void Show ()
		{
			Engine.Print ("AdMob shows an interstitial");
			loaded = false;
		}

		public void Destroy () => loaded = false;
	}

	public class RewardBasedVideoAd
	{
		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd ();
		public event EventHandler<Reward> OnAdRewarded;
		bool loaded;
		public void LoadAd (AdRequest request, string adUnitId) => loaded = AdRequest.adsReady;
		public bool IsLoaded () => loaded;

		public void Show ()
		{
			Engine.Print ("AdMob shows a rewarded video");
			loaded = false;
			Engine.Later (() => OnAdRewarded?.Invoke (this, new Reward ()));
		}
	}
}

public static class AdColony
{
	public static bool adsReady;
	public static Action<bool> OnVideoFinished;
	public static Action<bool, string, int> OnV4VCResult;
	public static void Configure (string appVersion, string appId, string[] zoneIds) { }
	public static bool IsVideoAvailable (string zoneId) => adsReady;
	public static bool IsV4VCAvailable (string zoneId) => adsReady;

	public static void ShowVideoAd (string zoneId)
	{
		Engine.Print ("AdColony shows a video");
		Engine.Later (() => OnVideoFinished?.Invoke (true));
	}

	public static void ShowV4VC (bool popup, string zoneId)
	{
		Engine.Print ("AdColony shows a rewarded video");
		Engine.Later (() => OnV4VCResult?.Invoke (true, zoneId, 1));
	}
}

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation HomeScreen = new CBLocation ();
	}

	public static class Chartboost
	{
		public static bool adsReady;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static void cacheInterstitial (CBLocation location) { }
		public static bool hasInterstitial (CBLocation location) => adsReady;
		public static void showInterstitial (CBLocation location) => Engine.Print ("Chartboost shows an interstitial");
		public static void cacheRewardedVideo (CBLocation location) { }
		public static bool hasRewardedVideo (CBLocation location) => adsReady;

		public static void showRewardedVideo (CBLocation location)
		{
			Engine.Print ("Chartboost shows a rewarded video");
			Engine.Later (() => didCompleteRewardedVideo?.Invoke (location, 1));
		}
	}
}
