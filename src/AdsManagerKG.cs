/*
 * Wraps four ad libraries (AdMob, Unity Ads, AdColony and Chartboost) behind static fetch, show,
 * hide and destroy methods for the rest of the game. Start initializes Unity Ads and AdColony,
 * loads the banner only when the "Ads" preference is 0, preloads the static interstitial and
 * attaches the AdMob reward handler. Each show method tries the networks in a fixed order, and the
 * interstitial ones fall back to StaticSctipt.showLocalAd when none is ready. Rewarded outcomes
 * arrive later through per-network callbacks that write the shared static flags, so callers read
 * the result from those flags rather than from the show call.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

public class AdsManagerKG : MonoBehaviour
{
    /// <summary>
    /// Each reward callback sets rewardedVideoCallBackReturned to true and stores its outcome in
    /// rewardedVideoCompleted. GameOver sets both back to false once it has handled the outcome.
    /// </summary>
    public static bool rewardedVideoAvailability;
    public static bool rewardedVideoCompleted;
    public static bool rewardedVideoCallBackReturned;
    /// <summary>
    /// Passed as the test-mode argument to Advertisement.Initialize; false requests live ads.
    /// </summary>
    static bool testMode_UnityAd = false;
    private static string id_Banner_Admob = "YOUR_ADMOB_BANNER_UNIT_ID";
    private static string id_StaticInterstitial_Admob = "YOUR_ADMOB_STATIC_INTERSTITIAL_UNIT_ID";
    private static string id_VideoInterstitial_Admob = "YOUR_ADMOB_VIDEO_INTERSTITIAL_UNIT_ID";
    private static string id_RewardedVideo_Admob = "YOUR_ADMOB_REWARDED_VIDEO_UNIT_ID";
    private static string id_Game_UnityAd = "YOUR_UNITY_ADS_GAME_ID";
    /// <summary>
    /// Unity Ads placement names: the first serves the interstitial fallbacks, the second only the
    /// rewarded show and availability check.
    /// </summary>
    private static string id_NormalVideoZone_UnityAd = "video";
    private static string id_RewardedVideoZone_UnityAd = "rewardedVideo";
    private static string id_AppInfo_AdColony = "1.0";
    private static string id_App_AdColony = "YOUR_ADCOLONY_APP_ID";
    private static string id_NormalVideoZone_AdColony = "YOUR_ADCOLONY_VIDEO_ZONE_ID";
    private static string id_RewardedVideoZone_AdColony = "YOUR_ADCOLONY_REWARDED_ZONE_ID";
    /// <summary>
    /// These handles stay null until the matching Fetch method has run. Show, Hide, Destroy and the
    /// availability check dereference them without a check, so a Fetch must come first.
    /// </summary>
    private static BannerView bannerViewAdmob;
    private static InterstitialAd staticInterstitialAdmob;
    private static InterstitialAd videoInterstitialAdmob;
    private static RewardBasedVideoAd rewardedVideoAdmob;
    void Start()
    {
        InitializeSDKs();
        // GetInt returns 0 for a missing key, so the banner loads by default; any other stored
        // value skips only the banner, and interstitials are still fetched.
        if (PlayerPrefs.GetInt("Ads") == 0)
        {
            FetchBanner();
        }
        FetchStaticInterstitial();
        // The AdMob reward handler is attached once, here, to the shared instance that every fetch
        // reuses. OnAdRewarded fires only when the player earns the reward.
        RewardBasedVideoAd.Instance.OnAdRewarded += AdmobRewardedVideoFinished;
    }
    void Update()
    {
    }
    void InitializeSDKs()
    {
        // The isInitialized guard keeps Initialize from running again if Start runs more than
        // once.
        if (Advertisement.isSupported && !Advertisement.isInitialized)
        {
            Advertisement.Initialize(id_Game_UnityAd, testMode_UnityAd);
        }
        // These delegates are how AdColony outcomes reach this class: one restores the time scale,
        // the other fills the reward flags.
        AdColony.OnVideoFinished = AdColonyVideoFinished;
        AdColony.OnV4VCResult = AdColonyRewardedVideoFinished;
        AdColony.Configure(id_AppInfo_AdColony, id_App_AdColony, new string[] { id_NormalVideoZone_AdColony, id_RewardedVideoZone_AdColony });
    }
    public static void FetchBanner()
    {
        // Each call builds a new BannerView and replaces the stored handle.
        bannerViewAdmob = new BannerView(id_Banner_Admob, AdSize.SmartBanner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();
        bannerViewAdmob.LoadAd(request);
    }
    public static void FetchStaticInterstitial()
    {
        staticInterstitialAdmob = new InterstitialAd(id_StaticInterstitial_Admob);
        AdRequest request = new AdRequest.Builder().Build();
        staticInterstitialAdmob.LoadAd(request);
        // A Chartboost HomeScreen interstitial is cached too, so the show methods have a later
        // fallback.
        ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.HomeScreen);
    }
    public static void FetchVideoInterstitial()
    {
        videoInterstitialAdmob = new InterstitialAd(id_VideoInterstitial_Admob);
        AdRequest request = new AdRequest.Builder().Build();
        videoInterstitialAdmob.LoadAd(request);
        ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.HomeScreen);
    }
    public static void FetchRewardedVideoInterstitial()
    {
        ChartboostSDK.Chartboost.cacheRewardedVideo(ChartboostSDK.CBLocation.HomeScreen);
        // AdMob's rewarded video is a singleton, so this handle is the same object the handler in
        // Start was attached to.
        rewardedVideoAdmob = RewardBasedVideoAd.Instance;
        AdRequest request = new AdRequest.Builder().Build();
        rewardedVideoAdmob.LoadAd(request, id_RewardedVideo_Admob);
    }
    public static void ShowBanner()
    {
        bannerViewAdmob.Show();
    }
    public static void ShowStaticInterstitial()
    {
        // Order: AdMob, then Unity Ads in the normal zone, AdColony, Chartboost, and finally the
        // local-ad flag; only the first ready network shows.
        if (staticInterstitialAdmob.IsLoaded())
        {
            staticInterstitialAdmob.Show();
        }
        else if (Advertisement.IsReady())
        {
            Advertisement.Show(id_NormalVideoZone_UnityAd);
        }
        else if (AdColony.IsVideoAvailable(id_NormalVideoZone_AdColony))
        {
            AdColony.ShowVideoAd(id_NormalVideoZone_AdColony);
            // Pauses the game while the AdColony video plays; AdColonyVideoFinished sets the scale
            // back to 1.
            Time.timeScale = 0.0f;
        }
        else if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.HomeScreen))
        {
            ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.HomeScreen);
        }
        else
        {
            // No network has an ad, so nothing is shown here; the flag is raised for other code to
            // act on.
            StaticSctipt.showLocalAd = true;
        }
    }
    public static void ShowVideoInterstitial()
    {
        // Same fall-through as ShowStaticInterstitial, but Unity Ads comes first and the AdMob
        // video unit second.
        if (Advertisement.IsReady(id_NormalVideoZone_UnityAd))
        {
            Advertisement.Show(id_NormalVideoZone_UnityAd);
        }
        else if (videoInterstitialAdmob.IsLoaded())
        {
            videoInterstitialAdmob.Show();
        }
        else if (AdColony.IsVideoAvailable(id_NormalVideoZone_AdColony))
        {
            AdColony.ShowVideoAd(id_NormalVideoZone_AdColony);
            Time.timeScale = 0.0f;
        }
        else if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.HomeScreen))
        {
            ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.HomeScreen);
        }
        else
        {
            StaticSctipt.showLocalAd = true;
        }
    }
    /// <summary>
    /// Checks the networks in the same order as ShowRewardedVideoInterstitial; the result is false
    /// only when all four report nothing ready at the time of the call.
    /// </summary>
    public static void CheckRewardedVideoInterstitialAvailablity()
    {
        if (AdColony.IsV4VCAvailable(id_RewardedVideoZone_AdColony))
        {
            rewardedVideoAvailability = true;
        }
        else if (Advertisement.IsReady(id_RewardedVideoZone_UnityAd))
        {
            rewardedVideoAvailability = true;
        }
        else if (ChartboostSDK.Chartboost.hasRewardedVideo(ChartboostSDK.CBLocation.HomeScreen))
        {
            rewardedVideoAvailability = true;
        }
        else if (rewardedVideoAdmob.IsLoaded())
        {
            rewardedVideoAvailability = true;
        }
        else
        {
            rewardedVideoAvailability = false;
        }
    }
    public static void ShowRewardedVideoInterstitial()
    {
        if (AdColony.IsV4VCAvailable(id_RewardedVideoZone_AdColony))
        {
            AdColony.ShowV4VC(false, id_RewardedVideoZone_AdColony);
        }
        else if (Advertisement.IsReady(id_RewardedVideoZone_UnityAd))
        {
            ShowOptions options = new ShowOptions();
            // Unity Ads reports the rewarded outcome only through this result callback.
            options.resultCallback = UnityRewardedVideoFinished;
            Advertisement.Show(id_RewardedVideoZone_UnityAd, options);
        }
        else if (ChartboostSDK.Chartboost.hasRewardedVideo(ChartboostSDK.CBLocation.HomeScreen))
        {
            // Attached just before the show so the completion reaches
            // ChartboostRewardedVideoFinished.
            ChartboostSDK.Chartboost.didCompleteRewardedVideo += ChartboostRewardedVideoFinished;
            ChartboostSDK.Chartboost.showRewardedVideo(ChartboostSDK.CBLocation.HomeScreen);
        }
        else if (rewardedVideoAdmob.IsLoaded())
        {
            // AdMob is tried last. If no network is ready, nothing is shown and the reward flags
            // stay as they were, so callers check availability first.
            rewardedVideoAdmob.Show();
        }
    }
    public static void HideBanner()
    {
        bannerViewAdmob.Hide();
    }
    public static void DestroyBanner()
    {
        bannerViewAdmob.Destroy();
    }
    public static void DestroyStaticInterstitial()
    {
        staticInterstitialAdmob.Destroy();
    }
    public static void DestroyVideoInterstitial()
    {
        videoInterstitialAdmob.Destroy();
    }
    void AdColonyVideoFinished(bool status)
    {
        // The status is ignored, so the game resumes whether or not the video played through.
        Time.timeScale = 1.0f;
    }
    void AdColonyRewardedVideoFinished(bool success, string name, int amount)
    {
        // The reward name and amount are ignored; only success decides the outcome, and the
        // returned flag is set in both cases.
        if (success)
        {
            rewardedVideoCompleted = true;
        }
        else
        {
            rewardedVideoCompleted = false;
        }
        rewardedVideoCallBackReturned = true;
    }
    static void UnityRewardedVideoFinished(ShowResult result)
    {
        // Only Finished counts; any other result, such as Skipped or Failed, records the video as
        // not completed.
        if (result == ShowResult.Finished)
        {
            rewardedVideoCompleted = true;
        }
        else
        {
            rewardedVideoCompleted = false;
        }
        rewardedVideoCallBackReturned = true;
    }
    static void ChartboostRewardedVideoFinished(ChartboostSDK.CBLocation location, int reward)
    {
        // Handler for didCompleteRewardedVideo, so there is no failure branch; the location and
        // reward amount are ignored.
        rewardedVideoCompleted = true;
        rewardedVideoCallBackReturned = true;
    }
    static void AdmobRewardedVideoFinished(object sender, Reward args)
    {
        // Same as the Chartboost handler: always recorded as completed, and the Reward details are
        // unused.
        rewardedVideoCompleted = true;
        rewardedVideoCallBackReturned = true;
    }
}
