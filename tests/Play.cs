using System;
using System.IO;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Engine state is static, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh through the example host, with no ad network ready and
/// whatever the engine printed kept in screen.
/// </summary>
public abstract class Play
{
	protected readonly StringWriter screen = new StringWriter ();

	protected Play ()
	{
		Engine.Reset ();
		PlayerPrefs.DeleteAll ();
		Advertisement.adsReady = AdRequest.adsReady = AdColony.adsReady = ChartboostSDK.Chartboost.adsReady = false;
		Advertisement.result = ShowResult.Finished;
		AdsManagerKG.rewardedVideoCallBackReturned = AdsManagerKG.rewardedVideoCompleted = false;
		StaticSctipt.showLocalAd = false;
		Console.SetOut (screen);
	}

	protected static void Do (params string[] lines)
	{
		foreach (string line in lines)
			Host.Do (line);
	}

	// Starts at the intro, then opens a screen as the menus would.
	protected static void Open (int buildIndex, string mode = "NormalMode")
	{
		Host.Start ();
		Do ("open " + buildIndex + " " + mode);
	}

	// Only what is active in the hierarchy is found: what the player sees.
	protected static GameObject Find (string name) => GameObject.Find (name);
	protected static bool Shown (string name) => Find (name) != null;
	protected static string TextOf (string name) => Find (name).GetComponent<Text> ().text;
	protected static int Scene => SceneManager.GetActiveScene ().buildIndex;
}
