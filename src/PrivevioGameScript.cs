/*
 * Runs an intro sequence: after a timed fader call it either shows a local ad panel for one
 * Android package or goes straight to an animated loading label that ends by loading scene 1. The
 * panel appears only when that package is not installed and the "Ads" preference is 0. Each of the
 * panel's three buttons logs an analytics event, hides the panel and starts the same loading
 * animation. menuSound is played and kept across the scene load.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class PrivevioGameScript : MonoBehaviour {
	public AudioSource menuSound;
	public Text loading;
	public GameObject shg;
	public GameObject dsf;
	public GameObject localAd;
	public GoogleAnalyticsV4 gA;

	// Use this for initialization
	void Start () {

		StartCoroutine (waiter (0.6f));


	}
	IEnumerator waiter(float w){
        
		 
		// The fader call comes after 2.5 s and shg is hidden 1.3 s later, 3.8 s in.
		yield return new WaitForSeconds (2.5f);
		dsf.GetComponent<DefaultScreenFader> ().myScreenFadeerFunction ();
		yield return new WaitForSeconds(1.3f);
		shg.SetActive (false);
		//code for second ads
		if (!IsAppInstalled ("com.shooting.hunting.games.flying.saucer.galaxy") && PlayerPrefs.GetInt("Ads") == 0) {

			// The banner is hidden while the panel is shown.
			AdsManagerKG.HideBanner ();
			gA.LogEvent ("Flying Saucer Ad", "Displayed", "at INTRO", 1);
			localAd.SetActive (true);
		}
		else {

			localAd.SetActive(false);
			StartCoroutine (waiter1 (0.6f));
		}



	}
	/// <summary>
	/// Eight waits of w seconds, so 0.6 gives 4.8 s and 0.5 gives 4.0 s before scene 1 loads.
	/// </summary>
	IEnumerator waiter1(float w){
		
		yield return new WaitForSeconds(w);
		loading.text = "Loading.";
		yield return new WaitForSeconds(w);
		loading.text = "Loading..";
		yield return new WaitForSeconds(w);
		loading.text = "Loading...";
		yield return new WaitForSeconds(w);
		loading.text = "Loading";
		yield return new WaitForSeconds(w);
		loading.text = "Loading.";
		yield return new WaitForSeconds(w);
		loading.text = "Loading..";
		yield return new WaitForSeconds(w);
		loading.text = "Loading...";
		yield return new WaitForSeconds(w);

		playMenuSound ();
		SceneManager.LoadScene (1); 


	}
	void playMenuSound(){
		
		menuSound.Play ();
		// Keeps the sound's object through the scene change so playback continues.
		DontDestroyOnLoad (menuSound);
	}
	public void OnClickAd(){
		//on click ad
		gA.LogEvent ("Flying Saucer Ad", "Clicked Ad", "at INTRO", 1);
		Application.OpenURL ("market://details?id=com.shooting.hunting.games.flying.saucer.galaxy");
		localAd.SetActive (false);
		StartCoroutine (waiter1 (0.5f));

	}
	public void OnClickInstall(){

		//onclick install

		gA.LogEvent ("Flying Saucer Ad", "Clicked Install", "at INTRO", 2);
		Application.OpenURL ("market://details?id=com.shooting.hunting.games.flying.saucer.galaxy");
		localAd.SetActive (false);
		StartCoroutine (waiter1 (0.5f));
	}
	public void OnCloseAd(){

		//on click close
		gA.LogEvent ("Flying Saucer Ad", "Clicked Later", "at INTRO", 3);
		localAd.SetActive (false);
		StartCoroutine (waiter1 (0.5f));



	}
	/// <summary>
	/// Treats a null launch intent, or an exception while fetching it, as not installed.
	/// </summary>
	public bool IsAppInstalled (string bundleID){
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity"); 
		AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject> ("getPackageManager"); 
		Debug.Log(" ********LaunchOtherApp "); 
		AndroidJavaObject launchIntent = null; 
		try{ 
			launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage",bundleID);
		}catch(Exception ex){ 
			Debug.Log("exception"+ex.Message); 
		} 
		if (launchIntent == null) 
			return false; 
		else return true; 
	}
}
