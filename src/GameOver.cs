/*
 * Runs the game-over screen. Start reads the round's outcome flags from StaticSctipt, shows the
 * matching panel, and on a cleared level adds the earned cash to the CurrentCash preference. The
 * buttons log analytics events, may show interstitials, and load another scene. Ads are fetched
 * and shown only while the Ads preference is 0. A rewarded video is requested on click, and Update
 * polls for its result and passes it to RewardedVideoStatus.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{

	public AudioSource ButtonClick;

	public GameObject gameOver;
	public GameObject levelCleared;
	public GameObject RateUsScreen;
	public GameObject LoadingScreen;
	public GameObject missionSummaryScreen;
	public GameObject nextBtn;

	public GameObject allLevelsCleared;

	int winInt;
	public Text winText;

	int killsInt;
	public Text killsXText;
	public Text killsText;

	int headshotInt;
	public Text headshotXText;
	public Text headshotText;

	public Text totalText;
	int totalInt;

	public Text currentCash;

	public Text goDisplayText;

	public Text freeCashButtonText;
	string rewardedText;
	int rewardedCash;

	public GameObject removeAds;
	public GameObject rewardedVideoButton;

	public GameObject reward;
	GameObject menuSound;

	public GameObject localAd;

	public GoogleAnalyticsV4 gA;
	void Awake ()
	{
		// Fetching in Awake gives the ads time to load before a button here asks to show them; the
		// rewarded video is fetched whether or not ads were removed.
		if (PlayerPrefs.GetInt ("Ads") == 0) {
			AdsManagerKG.FetchStaticInterstitial ();
			AdsManagerKG.FetchVideoInterstitial ();
		}
		AdsManagerKG.FetchRewardedVideoInterstitial ();
	}

	// Use this for initialization
	void Start ()
	{
		menuSound = GameObject.Find ("MenuSound");
		if (menuSound)
			menuSound.GetComponent<AudioSource> ().Play ();


		if (PlayerPrefs.GetInt ("Ads") == 0) {
			AdsManagerKG.ShowBanner ();
			// The cross-promotion panel takes the banner's place only when that app is not
			// installed, and clearing showLocalAd stops it from reappearing until the flag is set
			// again.
			if (!IsAppInstalled ("com.example.studio.flying.saucer.galaxy") && StaticSctipt.showLocalAd) {
				AdsManagerKG.HideBanner ();
				gA.LogEvent ("Flying Saucer Ad", "Displayed", "at Game Over", 1);
				localAd.SetActive (true);
				StaticSctipt.showLocalAd = false;
			} else {
				localAd.SetActive (false);
			}
		}

		if (StaticSctipt.currentMode == "SurvivalMode") {
			// Reward offered for a rewarded video: for story level 3 it is 2200 + 3 × 1750 = 7450.
			rewardedCash = 2200 + StaticSctipt.SurvivalSelectedLevel * 1550;
		} else {
			rewardedCash = 2200 + StaticSctipt.LevelSelected * 1750;
		}
		freeCashButtonText.text = "+ " + rewardedCash + " Cash";
		rewardedText = "You have successfully earned: " + rewardedCash + " Cash.";

		// Outcomes are checked in this order, so only the first raised flag picks the message;
		// only the cleared-level branch calls updateScores, so only that branch credits cash.
		if (StaticSctipt.animalHunted) {
			gameOver.SetActive (true);
			goDisplayText.text = "You killed animal.";
		} else if (StaticSctipt.animalKilledByLion) {
			gameOver.SetActive (true);
			goDisplayText.text = "Animal Killed by Lion.";
		} else if (StaticSctipt.Attacked) {
			gameOver.SetActive (true);
			goDisplayText.text = "You were Killed.";
		} else if (StaticSctipt.LevelCleared) {
			rateUsPopUp ();
			if (StaticSctipt.currentMode == "SurvivalMode") {
				// Level 999 is treated as the last survival level.
				if (StaticSctipt.SurvivalSelectedLevel == 999) {
					allLevelsCleared.SetActive (true);
				} else {
					levelCleared.SetActive (true);
				}
			} else {
				// Story levels above 30 show neither panel, though the summary still appears and
				// the scores are still credited.
				if (StaticSctipt.LevelSelected < 30) {
					levelCleared.SetActive (true);
				} else if (StaticSctipt.LevelSelected == 30) {
					allLevelsCleared.SetActive (true);
				}
			}
			updateScores ();
			missionSummaryScreen.SetActive (true);
		}
	}

	void Update ()
	{
		// Rewritten each frame so that credited rewards show at once.
		currentCash.text = "x " + PlayerPrefs.GetInt ("CurrentCash");
		if (PlayerPrefs.GetInt ("Ads") == 1 && removeAds.activeSelf) {
			removeAds.SetActive (false);
		}
		// The ads callback is polled each frame; both flags are reset here, so each video is
		// handled once.
		if (AdsManagerKG.rewardedVideoCallBackReturned == true) {
			RewardedVideoStatus (AdsManagerKG.rewardedVideoCompleted);
			AdsManagerKG.rewardedVideoCompleted = false;
			AdsManagerKG.rewardedVideoCallBackReturned = false;
		}
	}

	/// <summary>
	/// Example for story level 2 with 3 kills and 1 headshot: win 2900 + 2 × 1800 = 6500, kills
	/// 300, headshots 220, total 7020, all added to the saved cash; each call credits again.
	/// </summary>
	public void updateScores ()
	{
		if (StaticSctipt.currentMode == "SurvivalMode") {
			winInt = 2700 + StaticSctipt.SurvivalSelectedLevel * 1100;
		} else {
			winInt = 2900 + StaticSctipt.LevelSelected * 1800;
		}

		winText.text = winInt.ToString ();

		killsInt = StaticSctipt.killsCountToView * 100;
		killsXText.text = StaticSctipt.killsCountToView + " x " + 100;
		killsText.text = killsInt.ToString ();

		headshotInt = StaticSctipt.headShoot * 220;
		headshotXText.text = StaticSctipt.headShoot + " x " + 220;
		headshotText.text = headshotInt.ToString ();

		totalInt = winInt + headshotInt + killsInt;
		totalText.text = totalInt.ToString ();

		PlayerPrefs.SetInt ("CurrentCash", PlayerPrefs.GetInt ("CurrentCash") + totalInt);
	}

	public void LoadNextScene ()
	{
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex + 1);
	}

	public void LoadPreviousScene ()
	{
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex - 1);
	}

	public void onClickRateUsYes ()
	{
		gA.LogEvent ("Rate Us", "Button Pressed", "From Game Over PopUp", 1);
		ButtonClick.Play ();
		RateUsScreen.SetActive (false);
		// A value of 4 marks the rating as done, so rateUsPopUp never shows the popup again.
		PlayerPrefs.SetInt ("RateUs", 4);
		Application.OpenURL ("market://details?id=com.example.studio.angrylion");
	}

	/// <summary>
	/// RateUs works as a counter: 0 becomes 1 without a popup, 1 shows the popup every time, 2 and
	/// 3 count down toward 1, and 4 or more never shows it. After No sets 3, the popup returns on
	/// the third cleared level.
	/// </summary>
	public void rateUsPopUp ()
	{
		if (PlayerPrefs.GetInt ("RateUs") < 4) {
			if (PlayerPrefs.GetInt ("RateUs") == 0) {
				PlayerPrefs.SetInt ("RateUs", PlayerPrefs.GetInt ("RateUs") + 1);
			} else if (PlayerPrefs.GetInt ("RateUs") == 1) {
				RateUsScreen.SetActive (true);
			} else {
				PlayerPrefs.SetInt ("RateUs", PlayerPrefs.GetInt ("RateUs") - 1);
			}
		}
	}

	public void onClickRateUsNo ()
	{
		ButtonClick.Play ();
		// Setting 3 only delays the next popup; see rateUsPopUp.
		PlayerPrefs.SetInt ("RateUs", 3);
		RateUsScreen.SetActive (false);
	}

	public void onClickMissionSummaryOk ()
	{
		ButtonClick.Play ();
		missionSummaryScreen.SetActive (false);
	}

	public void onClickRateUs ()
	{
		PlayerPrefs.SetInt ("RateUs", 4);
		gA.LogEvent ("Rate Us", "Button Pressed", "From Game Over", 2);
		ButtonClick.Play ();
		Application.OpenURL ("market://details?id=com.example.studio.angrylion");
	}

	public void onClickNext ()
	{
		ButtonClick.Play ();
		string label = "From Game Over Level " + StaticSctipt.LevelSelected;
		gA.LogEvent ("Next", "Pressed Button", label, 2);
		if (PlayerPrefs.GetInt ("Ads") == 0) {
			AdsManagerKG.ShowStaticInterstitial ();
			AdsManagerKG.HideBanner ();
		}
		LoadingScreen.SetActive (true);
		if (StaticSctipt.currentMode == "SurvivalMode") {
			// The level is advanced before the reload so the scene one build index back starts at
			// the next level; onClickRetry reloads it without advancing.
			StaticSctipt.SurvivalSelectedLevel += 1;
		} else {
			StaticSctipt.LevelSelected += 1;
		}
		LoadPreviousScene ();
	}

	public void onClickRetry ()
	{
		ButtonClick.Play ();
		string label = "From Game Over Level " + StaticSctipt.LevelSelected;
		gA.LogEvent ("Restart", "Pressed Button", label, 2);
		if (PlayerPrefs.GetInt ("Ads") == 0) {
			AdsManagerKG.ShowStaticInterstitial ();
			AdsManagerKG.HideBanner ();
		}
		LoadingScreen.SetActive (true);
		LoadPreviousScene ();
	}
    
	public void onClickSelectLevel ()
	{
		ButtonClick.Play ();
		if (PlayerPrefs.GetInt ("Ads") == 0) {
			AdsManagerKG.ShowVideoInterstitial ();
			AdsManagerKG.ShowBanner ();
		}
		// Scenes are loaded by fixed build index here, so reordering the build list changes where
		// these buttons lead.
		SceneManager.LoadScene (3);
	}

	public void onClickMainMenu ()
	{
		ButtonClick.Play ();
		gA.LogEvent ("Main Menu", "Pressed Button", "From Game Over", 2);
		if (PlayerPrefs.GetInt ("Ads") == 0) {
			AdsManagerKG.ShowVideoInterstitial ();
			AdsManagerKG.ShowBanner ();
		}
		SceneManager.LoadScene (1);
	}

	public void onClickMoreGames ()
	{
		gA.LogEvent ("More Games", "Button Pressed", "From Game Over", 2);
		ButtonClick.Play ();
		Application.OpenURL ("market://search?q=pub:Sample+Studio");
	}

	public void onClickRewardedVideo ()
	{
		AdsManagerKG.CheckRewardedVideoInterstitialAvailablity ();
		gA.LogEvent ("Rewarded Video", "Button Pressed", "From Game Over", 1);
		Time.timeScale = 1;
		// The video's outcome does not come back here; Update polls the ads flags and passes the
		// result to RewardedVideoStatus.
		if (AdsManagerKG.rewardedVideoAvailability) {
			AdsManagerKG.ShowRewardedVideoInterstitial ();
			gA.LogEvent ("Rewarded Video", "Available", "From Game Over", 2);
		} else {
			reward.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "Sorry!";
			reward.transform.GetChild (0).GetChild (1).GetComponent<Text> ().text = "No Offers Currently Available";
			reward.SetActive (true);
			gA.LogEvent ("Rewarded Video", "UnAvailable", "From Game Over", 3);
		}
	}

	public void CloseReward ()
	{
		reward.SetActive (false);
		// Closing the dialog also hides the video button, whichever message was shown, so once the
		// dialog is closed the video can't be started again from this screen.
		rewardedVideoButton.SetActive (false);
	} 

	void RewardedVideoStatus (bool completed)
	{
		if (completed) {
			gA.LogEvent ("Rewarded Video", "Complete", "From Main Menu", 4);
			// rewardedCash was fixed in Start from the level number; the saved total is updated
			// before the label is redrawn.
			PlayerPrefs.SetInt ("CurrentCash", PlayerPrefs.GetInt ("CurrentCash") + rewardedCash);
			currentCash.text = "x " + PlayerPrefs.GetInt ("CurrentCash");
			reward.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "Congrats!";
			reward.transform.GetChild (0).GetChild (1).GetComponent<Text> ().text = rewardedText;
			reward.SetActive (true);
		} else {
			gA.LogEvent ("Rewarded Video", "Incomplete", "From Main Menu", 5);
		}
		// A new video is fetched whether or not this one finished.
		AdsManagerKG.FetchRewardedVideoInterstitial ();
	}


	public void OnClickAd ()
	{
		gA.LogEvent ("Flying Saucer Ad", "Clicked Ad", "at Game Over", 1);
		Application.OpenURL ("market://details?id=com.example.studio.flying.saucer.galaxy");
		localAd.SetActive (false);
		AdsManagerKG.ShowBanner ();
	}

	public void OnClickInstall ()
	{
		gA.LogEvent ("Flying Saucer Ad", "Clicked Install", "at Game Over", 2);
		Application.OpenURL ("market://details?id=com.example.studio.flying.saucer.galaxy");
		localAd.SetActive (false);
		AdsManagerKG.ShowBanner ();
	}

	public void OnCloseAd ()
	{
		gA.LogEvent ("Flying Saucer Ad", "Clicked Later", "at Game Over", 3);
		localAd.SetActive (false);
		AdsManagerKG.ShowBanner ();
	}

	/// <summary>
	/// Asks the Android package manager for the package's launch intent; a null intent and an
	/// exception from the call both count as not installed.
	/// </summary>
	public bool IsAppInstalled (string bundleID)
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
		AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject> ("getPackageManager");
		Debug.Log (" ********LaunchOtherApp ");
		AndroidJavaObject launchIntent = null;
		try {
			launchIntent = packageManager.Call<AndroidJavaObject> ("getLaunchIntentForPackage", bundleID);
		} catch (Exception ex) {
			Debug.Log ("exception" + ex.Message);
		}
        
		if (launchIntent == null)
			return false;

		return true;
	}
}
