/*
 * Runs the gun shop. The GunSelected preference is the index of the child of Guns on display, and
 * a Gun<index> preference of 1 marks that gun as owned. Next and previous swap which child is
 * active and show the buy button, lock and price for guns not yet owned; buying checks CurrentCash
 * and deducts the price. Select loads the next scene and keeps the shown gun as the saved choice,
 * Back loads the previous scene, and Store opens scene 7 after saving this scene's index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GunSelection : MonoBehaviour
{
	public AudioSource buttonClick;

	public GameObject Guns;
	public GameObject prevButton;
	public GameObject nextButton;

	public GameObject confirmationScreen;
	public GameObject insufficientCash;
	public GameObject loadingScreen;
	public GameObject buyButton;
	public GameObject lockImage;
	public Text currentCash;
	public GameObject priceDetail;
	public Text gunPrice;
	int gunPriceInt;

	public GoogleAnalyticsV4 gA;

	void Awake ()
	{
		if (PlayerPrefs.GetInt ("Ads") == 0) {
			AdsManagerKG.FetchStaticInterstitial ();
			AdsManagerKG.FetchVideoInterstitial ();
		}
	}

	// Use this for initialization
	void Start ()
	{
		if (PlayerPrefs.GetInt ("Ads") == 0) {
			AdsManagerKG.ShowBanner ();
		}
		Time.timeScale = 1;
		// The last gun viewed is shown first, because GunSelected persists between visits.
		Guns.transform.GetChild (PlayerPrefs.GetInt ("GunSelected")).gameObject.SetActive (true);
		currentCash.text = "x " + PlayerPrefs.GetInt ("CurrentCash");

		// The first gun is marked owned on every visit, so it never shows a lock.
		PlayerPrefs.SetInt ("Gun" + 0, 1);
		if (PlayerPrefs.GetInt ("Gun" + PlayerPrefs.GetInt ("GunSelected")) == 0) {
			buyButton.SetActive (true);
			lockImage.SetActive (true);
			gunPriceUpdating ();
			priceDetail.SetActive (true);
		} else {
			buyButton.SetActive (false);
			lockImage.SetActive (false);
			priceDetail.SetActive (false);
		}
		Debug.Log ("Gun" + PlayerPrefs.GetInt ("GunSelected"));


	}

	// Update is called once per frame
	void Update ()
	{
		// Hides the arrow at either end of the list; OnClickNext and OnClickPrevious turn the
		// opposite arrow back on.
		if (PlayerPrefs.GetInt ("GunSelected") == 0) {
			prevButton.SetActive (false);
		} else if (PlayerPrefs.GetInt ("GunSelected") == Guns.transform.childCount - 1) {
			nextButton.SetActive (false);
		}
	}

	public void LoadNextScene ()
	{
		// Unity finishes the scene load in a later frame, so the ad and analytics calls below
		// still run.
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex + 1);
		if (PlayerPrefs.GetInt ("Ads") == 0) {
			AdsManagerKG.ShowStaticInterstitial ();
			AdsManagerKG.HideBanner ();
		}

		string label = "Selected Gun " + PlayerPrefs.GetInt ("GunSelected");
		gA.LogEvent ("Guns", "Pressed Button", label, 1);
	}

	public void LoadPreviousScene ()
	{
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex - 1);
	}

	public void OnClickStore ()
	{
		gA.LogEvent ("Store", "Button Pressed", "From Gun Selection", 2);
		buttonClick.Play ();
		StaticSctipt.storeScene = SceneManager.GetActiveScene ().buildIndex;
		SceneManager.LoadScene (7);

	}

	public void OnClickBuy ()
	{
		buttonClick.Play ();
		confirmationScreen.SetActive (true);
		// The gun model is hidden while a dialog is up, and each way out of the dialogs shows it
		// again.
		Guns.SetActive (false);
	}

	public void OnClickBuyNo ()
	{
		buttonClick.Play ();
		confirmationScreen.SetActive (false);
		Guns.SetActive (true);

	}

	public void OnClickBuyYes ()
	{
		Debug.Log ("buy yes");
		buttonClick.Play ();
		confirmationScreen.SetActive (false);

		// gunPriceInt was set by gunPriceUpdating when this locked gun was shown. Example: with
		// 200000 cash, gun 1 costs 150000 and leaves 50000.
		if (PlayerPrefs.GetInt ("CurrentCash") >= gunPriceInt) {
			PlayerPrefs.SetInt ("Gun" + PlayerPrefs.GetInt ("GunSelected"), 1);
			PlayerPrefs.SetInt ("CurrentCash", PlayerPrefs.GetInt ("CurrentCash") - gunPriceInt);
			currentCash.text = "x " + PlayerPrefs.GetInt ("CurrentCash");
			buyButton.SetActive (false);
			lockImage.SetActive (false);
			priceDetail.SetActive (false);
			Guns.SetActive (true);
		} else {
			// With too little cash, the guns stay hidden until OnClickInsufficientOK.
			insufficientCash.SetActive (true);
		}

	}

	public void OnClickInsufficientOK ()
	{
		buttonClick.Play ();
		insufficientCash.SetActive (false);
		Guns.SetActive (true);
	}

	public void OnClickBack ()
	{
		buttonClick.Play ();
		LoadPreviousScene ();

	}

	public void OnClickSelect ()
	{
		buttonClick.Play ();
		Guns.SetActive (false);
		loadingScreen.SetActive (true);
		LoadNextScene ();
	}

	public void OnClickNext ()
	{
		buttonClick.Play ();
		Guns.transform.GetChild (PlayerPrefs.GetInt ("GunSelected")).gameObject.SetActive (false);
		// The index is not checked against the child count; the arrow that Update hides at the
		// last gun is what keeps it in range.
		PlayerPrefs.SetInt ("GunSelected", PlayerPrefs.GetInt ("GunSelected") + 1);
		Guns.transform.GetChild (PlayerPrefs.GetInt ("GunSelected")).gameObject.SetActive (true);
		// Restarts the automatic spin on the newly shown gun; the spin stops once the player drags
		// it.
		Guns.transform.GetChild (PlayerPrefs.GetInt ("GunSelected")).GetComponent<GunRotator> ().isRotation = true;
		prevButton.SetActive (true);

		if (PlayerPrefs.GetInt ("Gun" + PlayerPrefs.GetInt ("GunSelected")) == 0) {
			buyButton.SetActive (true);
			lockImage.SetActive (true);
			gunPriceUpdating ();
			priceDetail.SetActive (true);
		} else {
			buyButton.SetActive (false);
			lockImage.SetActive (false);
			priceDetail.SetActive (false);
		}
	}

	public void OnClickPrevious ()
	{
		buttonClick.Play ();
		Guns.transform.GetChild (PlayerPrefs.GetInt ("GunSelected")).gameObject.SetActive (false);
		PlayerPrefs.SetInt ("GunSelected", PlayerPrefs.GetInt ("GunSelected") - 1);
		Guns.transform.GetChild (PlayerPrefs.GetInt ("GunSelected")).gameObject.SetActive (true);
		Guns.transform.GetChild (PlayerPrefs.GetInt ("GunSelected")).GetComponent<GunRotator> ().isRotation = true;
		nextButton.SetActive (true);


		if (PlayerPrefs.GetInt ("Gun" + PlayerPrefs.GetInt ("GunSelected")) == 0) {
			buyButton.SetActive (true);
			lockImage.SetActive (true);
			gunPriceUpdating ();
			priceDetail.SetActive (true);
		} else {
			buyButton.SetActive (false);
			lockImage.SetActive (false);
			priceDetail.SetActive (false);
		}
	}

	/// <summary>
	/// Prices by index: 0 is free, 1 costs 150000, 2 costs 400000, 3 costs 1000000; any other index
	/// leaves gunPriceInt and the label unchanged.
	/// </summary>
	public void gunPriceUpdating ()
	{
		switch (PlayerPrefs.GetInt ("GunSelected")) {
		case 0:
			gunPriceInt = 0;
			gunPrice.text = gunPriceInt.ToString ();
			break;
		case 1:
			gunPriceInt = 150000;
			gunPrice.text = gunPriceInt.ToString ();
			break;
		case 2:
			gunPriceInt = 400000;
			gunPrice.text = gunPriceInt.ToString ();
			break;
		case 3:
			gunPriceInt = 1000000;
			gunPrice.text = gunPriceInt.ToString ();
			break;
		}
	}
}
