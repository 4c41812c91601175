/*
 * Drives a level-select screen in one of two layouts, chosen by StaticSctipt.currentMode. Survival
 * mode shows one level number stepped by Next and Previous, from 1 up to one past the stored
 * "SurvivalLevel", at most 999. The other layout unlocks grid buttons under levelsButton up to the
 * stored "Levels" value and marks the selected one. The choice is kept in StaticSctipt's static
 * fields.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class LevelSelection : MonoBehaviour {
	public GameObject levelsButton;
	public AudioSource buttonClick;
	public GameObject nextButton;
	public GameObject prevButton;
	public Text levelText;
	public GameObject normalMode;
	public GameObject survivalMode;
	public GoogleAnalyticsV4 gA;

	// Use this for initialization
	void Awake(){
		// An "Ads" value of 0, also what GetInt returns for a missing key, enables ads.
		if(PlayerPrefs.GetInt("Ads") == 0){
			AdsManagerKG.FetchStaticInterstitial();
			AdsManagerKG.FetchVideoInterstitial();	
		}
	}
	void Start () {
		if(PlayerPrefs.GetInt("Ads") == 0){
			AdsManagerKG.ShowBanner();
		}

		if (StaticSctipt.currentMode == "SurvivalMode") {
			survivalMode.SetActive (true);
			StaticSctipt.SurvivalSelectedLevel = PlayerPrefs.GetInt ("SurvivalLevel") + 1;
			// Three zero placeholders with spaced literals, so 5 shows as "0      0      5".
			levelText.text = StaticSctipt.SurvivalSelectedLevel.ToString("0      0      0");
			activationOfButtons ();
		}else{
			normalMode.SetActive (true);
			StaticSctipt.LevelSelected = PlayerPrefs.GetInt ("Levels") + 1;

			// Hides child 0 of the first 15 buttons, then reveals it for indices 0 through the
			// stored "Levels" value and hides their child 1; "Levels" must stay below the child
			// count.
			for (int i = 0; i < 15; i++) {
				levelsButton.transform.GetChild (i).gameObject.transform.GetChild (0).gameObject.SetActive (false);
			}
			for (int i = 0; i <= PlayerPrefs.GetInt ("Levels"); i++) {
				levelsButton.transform.GetChild (i).gameObject.transform.GetChild (0).gameObject.SetActive (true);
				levelsButton.transform.GetChild (i).gameObject.transform.GetChild (1).gameObject.SetActive (false);
			}

			// Clears the marker on every unlocked button before setting the selected one.
			for (int i = 0; i <= PlayerPrefs.GetInt ("Levels"); i++) {
				levelsButton.transform.GetChild (i).gameObject.transform.GetChild (0).gameObject.transform.GetChild (1).gameObject.SetActive (false);
			}
			// LevelSelected is 1-based, hence the index minus one.
			levelsButton.transform.GetChild (StaticSctipt.LevelSelected - 1).gameObject.transform.GetChild (0).gameObject.transform.GetChild (1).gameObject.SetActive (true);}
	}
	public void onClickLocked(){
		buttonClick.Play ();
	}
	/// <summary>
	/// i is the 1-based level number; it is logged, then the marker moves.
	/// </summary>
	public void onClickLevel(int i){
		buttonClick.Play ();
		StaticSctipt.LevelSelected = i;
		string label = "Level " + StaticSctipt.LevelSelected;
		gA.LogEvent ("Levels", "Pressed Button", label, StaticSctipt.LevelSelected);
		for (int j = 0; j <= PlayerPrefs.GetInt ("Levels"); j++) {
			levelsButton.transform.GetChild (j).gameObject.transform.GetChild (0).gameObject.transform.GetChild (1).gameObject.SetActive (false);
		}
		levelsButton.transform.GetChild (StaticSctipt.LevelSelected - 1).gameObject.transform.GetChild (0).gameObject.transform.GetChild (1).gameObject.SetActive (true);
	}
	/// <summary>
	/// Differs from OnClickNext only by case; this loads the next build-index scene.
	/// </summary>
	public void onClickNext() {
		buttonClick.Play ();
		LoadNextScene ();

	}
	public void OnClickBack(){
		buttonClick.Play ();

		LoadPreviousScene ();
	}
	public void LoadNextScene () {
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
	}
	public void LoadPreviousScene()
	{
		
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex  - 1);
	}
	/// <summary>
	/// Stepping up always leaves level 1, so Previous is re-shown before the check.
	/// </summary>
	public void OnClickNext(){
		
		buttonClick.Play ();
		StaticSctipt.SurvivalSelectedLevel += 1;
		levelText.text = StaticSctipt.SurvivalSelectedLevel.ToString("0      0      0");
		prevButton.SetActive (true);

		activationOfButtons ();

	}
	public void OnClickPrevious(){

		buttonClick.Play ();
		StaticSctipt.SurvivalSelectedLevel -= 1;
		levelText.text =StaticSctipt.SurvivalSelectedLevel.ToString("0      0      0");
		nextButton.SetActive (true);

		activationOfButtons ();
	}

	/// <summary>
	/// Only hides buttons, never shows them; with stored "SurvivalLevel" 4, level 5 hides Next.
	/// </summary>
	public void activationOfButtons(){
		if (StaticSctipt.SurvivalSelectedLevel == 1) {
			prevButton.SetActive (false);
		} 
		if (StaticSctipt.SurvivalSelectedLevel == PlayerPrefs.GetInt ("SurvivalLevel") + 1 || StaticSctipt.SurvivalSelectedLevel == 999) {
			nextButton.SetActive (false);
		}
	}
}
