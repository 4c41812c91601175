/*
 * Runs one round of the hunting game, in either level mode or survival mode. Start resets the
 * shared flags in StaticSctipt, restores the sensitivity label, enables the chosen gun and places
 * the player, then freezes time behind the mission screen. onClickOk unfreezes time and clears
 * StaticSctipt.isEnd, which lets Update refresh the kill counter and call checker each frame. The
 * first outcome checker finds sets isEnd again, so only one result coroutine starts; after three
 * seconds, Sucessful or Failed loads the next build index. In survival mode, lions are also
 * spawned every five seconds from a randomly chosen spawn group.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;



public class Player : MonoBehaviour {

    public AudioSource buttonClick;
    
    public GameObject player;
    public GameObject guns;
    public GameObject positionManager;
    public GameObject levelManager;

    /// <summary>
    /// Set to 0 by every case of LevelSelected, but nothing shown here reads it.
    /// </summary>
    int headShoot;

    public Text kills;
    /// <summary>
    /// The HUD denominator and, in survival mode, the cap on how many lions are spawned in total.
    /// </summary>
    int totalKills;
    public Text missionText;
    public GameObject missionScreen;
    bool isEnd;


    public GameObject pauseDetail, pauseBtn;
    public GameObject loadingScreen;
    public Text sensitivityText, missionNo;
    public GameObject crackScreen;
    GameObject menuSound;

    /// <summary>
    /// Created in Start in survival mode only; spawned lions are parented here so its childCount
    /// can limit how many exist at once.
    /// </summary>
    GameObject survivalLionParent;

    
    public GameObject lionPrefab;
    public GameObject survivalPositionManager;
    /// <summary>
    /// Index of the spawn group chosen in Start; the same group supplies both the player's start
    /// point and the lion spawn points.
    /// </summary>
    int survivalRand;
    int survivalLionCount = 0;
    public GoogleAnalyticsV4 gA;
    void Awake()
    {
        if (PlayerPrefs.GetInt("Ads") == 0)
        {
            AdsManagerKG.FetchStaticInterstitial();
            AdsManagerKG.FetchVideoInterstitial();
        }
    }
    void Start () {
       
        if (PlayerPrefs.GetInt("Ads") == 0)
        {
            AdsManagerKG.HideBanner();
        }
       
        // The menu music object comes from an earlier scene; when it exists it is paused here and
        // resumed by onClickMainMenu.
        menuSound = GameObject.Find("MenuSound");
        if(menuSound)
        {
            menuSound.GetComponent<AudioSource>().Pause();
        }
        // isEnd starts true so that Update does nothing until the mission screen is dismissed in
        // onClickOk.
        StaticSctipt.isEnd = true;
        StaticSctipt.Attacked = false;
        StaticSctipt.isShoot = false;
        StaticSctipt.animalHunted = false;
        StaticSctipt.animalKilledByLion = false;
        StaticSctipt.LevelCleared = false;
        StaticSctipt.headShoot = 0;
        StaticSctipt.bodyShoot = 0;
        StaticSctipt.triggerChecker = true;

        StaticSctipt.killsCountToView = 0;
        // PlayerPrefs.GetFloat returns 0 for a key that was never set, so a first run falls
        // through to the else branch and stores 1.3 (shown as 2 x).
        if (PlayerPrefs.GetFloat("Sensitivity") == 1)
        {
            sensitivityText.text = "SENSITIVITY 1 x";
        }
        else if (PlayerPrefs.GetFloat("Sensitivity") == 1.3f)
        {
            sensitivityText.text = "SENSITIVITY 2 x";
        }
        else if (PlayerPrefs.GetFloat("Sensitivity") == 1.6f)
        {
            sensitivityText.text = "SENSITIVITY 3 x";
        }
        else if (PlayerPrefs.GetFloat("Sensitivity") == 2)
        {
            sensitivityText.text = "SENSITIVITY 4 x";
        }
        else
        {
            PlayerPrefs.SetFloat("Sensitivity", 1.3f);
            sensitivityText.text = "SENSITIVITY 2 x";
        }
        // The GunSelected integer is used as a child index, so the children of guns must be in the
        // same order as the stored gun numbers.
        guns.transform.GetChild(PlayerPrefs.GetInt("GunSelected")).gameObject.SetActive(true);
        loadingScreen.SetActive(false);
        if (StaticSctipt.currentMode == "SurvivalMode")
        {
            survivalLionCount = 0;
            // In survival mode the wave number is the kill target, so wave 3 needs 3 kills.
            StaticSctipt.kills = StaticSctipt.SurvivalSelectedLevel;
            missionNo.text = StaticSctipt.SurvivalSelectedLevel.ToString();
            survivalLionParent = new GameObject("SurvivalLionParent");
            missionText.text = "Kill the Lions without being killed.";

            // Random.Range with integer bounds excludes the upper bound, so any child of
            // survivalPositionManager can be picked.
            survivalRand = Random.Range(0, survivalPositionManager.transform.childCount);
            player.transform.position = survivalPositionManager.transform.GetChild(survivalRand).gameObject.transform.position;
            player.transform.rotation = survivalPositionManager.transform.GetChild(survivalRand).gameObject.transform.rotation;
            // totalKills keeps the starting target as the HUD denominator while kills counts down.
            // For example, wave 3 shows "0/3".
            totalKills = StaticSctipt.kills;
        }
        else
        {
            isEnd = true;
            // LevelSelected must run before totalKills is read, because it sets kills.
            LevelSelected();
            missionNo.text = StaticSctipt.LevelSelected.ToString();
            // LevelSelected is 1-based while child indices are 0-based, so level 1 uses child 0 of
            // positionManager and levelManager.
            player.transform.position = positionManager.transform.GetChild(StaticSctipt.LevelSelected - 1).gameObject.transform.position;
            player.transform.rotation = positionManager.transform.GetChild(StaticSctipt.LevelSelected - 1).gameObject.transform.rotation;
            levelManager.transform.GetChild(StaticSctipt.LevelSelected - 1).gameObject.SetActive(true);
            totalKills = StaticSctipt.kills; // to show in game screen
            StaticSctipt.killsCountToView = 0;
        }
        missionScreen.SetActive(true);
        // With timeScale at 0, gameplay stays frozen behind the mission screen until onClickOk
        // sets it back to 1.
        Time.timeScale = 0;
    }

    void Update () {
        // Once checker reports an outcome, isEnd stays true, so the HUD stops updating and checker
        // cannot start a second result coroutine.
        if (!StaticSctipt.isEnd)
        {
            kills.text = StaticSctipt.killsCountToView.ToString() + "/" + totalKills.ToString();
            checker();
        }
	}

    public void checker()
    {
        // Failure checks come before the kill count, so if a kill and a failure happen in the same
        // frame, the round is failed.
        if (StaticSctipt.animalHunted)
        {
            StaticSctipt.isEnd = true;
            StartCoroutine(FailedWaiter(3));
        }
        else if (StaticSctipt.animalKilledByLion)
        {
            StaticSctipt.isEnd = true;
            StartCoroutine(FailedWaiter(3));
        }
        else if (StaticSctipt.Attacked)
        {
            StaticSctipt.isEnd = true;
            crackScreen.SetActive(true);
            StartCoroutine(FailedWaiter(3));
        }
        else if (StaticSctipt.kills <= 0)
        {
            StaticSctipt.isEnd = true;
            StaticSctipt.LevelCleared = true;
            StartCoroutine(SuccessfulWaiter(3));
        }
    }

    public void Sucessful()
    {
        if (StaticSctipt.currentMode == "SurvivalMode")
        {
            // Progress only advances when the finished level is exactly one past the stored value.
            // For example, with Levels at 4, clearing level 5 stores 5, while replaying level 3
            // leaves it at 4.
            if (StaticSctipt.SurvivalSelectedLevel == PlayerPrefs.GetInt("SurvivalLevel")+1)
            {
                PlayerPrefs.SetInt("SurvivalLevel", PlayerPrefs.GetInt("SurvivalLevel") + 1);
            }
        }
        else
        {
            if (StaticSctipt.LevelSelected == PlayerPrefs.GetInt("Levels") + 1)
            {
                PlayerPrefs.SetInt("Levels", PlayerPrefs.GetInt("Levels") + 1);
            }
        }
        if (PlayerPrefs.GetInt("Ads") == 0)
        {
            AdsManagerKG.ShowVideoInterstitial();
            AdsManagerKG.ShowBanner();
        }
        // Loads build index + 1, so the scene that follows the gameplay scene in the build order
        // is where play continues.
        LoadNextScene();
        
    }

    public void Failed()
    {
        if (PlayerPrefs.GetInt("Ads") == 0)
        {
            AdsManagerKG.ShowVideoInterstitial();
            AdsManagerKG.ShowBanner();
        }
        LoadNextScene();
       
    }

    /// <summary>
    /// Unlike checker, this shows the crack screen and starts the failure delay without setting
    /// StaticSctipt.isEnd.
    /// </summary>
    public void Attacked()
    {
        crackScreen.SetActive(true);
        StartCoroutine(FailedWaiter(3f));
    }

    /// <summary>
    /// Sets the kill target and mission text for levels 1 to 30, with the target rising from 1 to
    /// 7; any other level number leaves kills and missionText as they were.
    /// </summary>
    public void LevelSelected()
    {
        switch (StaticSctipt.LevelSelected)
        {
            case 1:
                headShoot = 0;
                StaticSctipt.kills = 1;
                missionText.text = "Kill  " + StaticSctipt.kills + "  Lion.";
                break;
            case 2:
                headShoot = 0;
                StaticSctipt.kills = 1;
                missionText.text = "Save the animals from Lion.";
                break;
            case 3:
                headShoot = 0;
                StaticSctipt.kills = 1;
                missionText.text = "Save the animals from Lion.";
                break;
            case 4:
                headShoot = 0;
                StaticSctipt.kills = 1;
                missionText.text = "Save the animals from Lion.";
                break;
            case 5:
                headShoot = 0;
                StaticSctipt.kills = 1;
                missionText.text = "Save the animals from Lion.";
                break;
            case 6:
                headShoot = 0;
                StaticSctipt.kills = 1;
                missionText.text = "Save the animals from Lion.";
                break;
            case 7:
                headShoot = 0;
                StaticSctipt.kills = 2;
                missionText.text = "Kill  " + StaticSctipt.kills + " Lions ";
                break;
            case 8:
                headShoot = 0;
                StaticSctipt.kills = 2;
                missionText.text = "Save the animals from Lions.";
                break;
            case 9:
                headShoot = 0;
                StaticSctipt.kills = 2;
                missionText.text = "Save the animals from Lions.";
                break;
            case 10:
                headShoot = 0;
                StaticSctipt.kills = 3;
                missionText.text = "Save the animals from Lions.";
                break;
            case 11:
                headShoot = 0;
                StaticSctipt.kills = 3;
                missionText.text = "Save the animals from Lions.";
                break;
            case 12:
                headShoot = 0;
                StaticSctipt.kills = 3;
                missionText.text = "Save the animals from Lions.";
                break;
            case 13:
                headShoot = 0;
                StaticSctipt.kills = 3;
                missionText.text = "Kill  " + StaticSctipt.kills + " Lions ";
                break;
            case 14:
                headShoot = 0;
                StaticSctipt.kills = 3;
                missionText.text = "Save the animals from Lions.";
                break;
            case 15:
                headShoot = 0;
                StaticSctipt.kills = 3;
                missionText.text = "Save the animals from Lions.";
                break;
            case 16:
                headShoot = 0;
                StaticSctipt.kills = 4;
                missionText.text = "Save the animals from Lions without being killed.";
                break;
            case 17:
                headShoot = 0;
                StaticSctipt.kills = 4;
                missionText.text = "Save the animals from Lions without being killed.";
                break;
            case 18:
                headShoot = 0;
                StaticSctipt.kills = 4;
                missionText.text = "Save the animals from Lions.";
                break;
            case 19:
                headShoot = 0;
                StaticSctipt.kills = 4;
                missionText.text = "Kill  " + StaticSctipt.kills + " Lions ";
                break;
            case 20:
                headShoot = 0;
                StaticSctipt.kills = 4;
                missionText.text = "Save the animals from Lions without being killed.";
                break;
            case 21:
                headShoot = 0;
                StaticSctipt.kills = 4;
                missionText.text = "Save the animals from Lions without being killed.";
                break;
            case 22:
                headShoot = 0;
                StaticSctipt.kills = 5;
                missionText.text = "Save the animals from Lions without being killed.";
                break;
            case 23:
                headShoot = 0;
                StaticSctipt.kills = 5;
                missionText.text = "Save the animals from Lions.";
                break;
            case 24:
                headShoot = 0;
                StaticSctipt.kills = 5;
                missionText.text = "Save the animals from Lions without being killed.";
                break;
            case 25:
                headShoot = 0;
                StaticSctipt.kills = 5;
                missionText.text = "Kill  " + StaticSctipt.kills + " Lions ";
                break;
            case 26:
                headShoot = 0;
                StaticSctipt.kills = 5;
                missionText.text = "Save the animals from Lions without being killed.";
                break;
            case 27:
                headShoot = 0;
                StaticSctipt.kills = 6;
                missionText.text = "Save the animals from Lions without being killed.";
                break;
            case 28:
                headShoot = 0;
                StaticSctipt.kills = 6;
                missionText.text = "Save the animals from Lions without being killed.";
                break;
            case 29:
                headShoot = 0;
                StaticSctipt.kills = 7;
                missionText.text = "Save the animals from Lions without being killed.";
                break;
            case 30:
                headShoot = 0;
                StaticSctipt.kills = 7;
                missionText.text = "Save the animals from Lions.";
                break;
        }
    }

    /// <summary>
    /// Sets the instance field isEnd, which is separate from the StaticSctipt.isEnd that Update
    /// checks.
    /// </summary>
    IEnumerator isEndWaiter(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        isEnd = true;
    }

    IEnumerator SuccessfulWaiter(float waitTime)
    {     
        // WaitForSeconds uses scaled time, so a pause during the delay also holds back the result.
        yield return new WaitForSeconds(waitTime);
        Sucessful();
    }

    IEnumerator FailedWaiter(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Failed();
    }

    ////// Button Clicks

    public void onClickOk()
    {
        buttonClick.Play();
        Time.timeScale = 1;
        pauseBtn.SetActive(true);
        // Clearing the shared flag is what starts the per-frame HUD updates and outcome checks in
        // Update.
        StaticSctipt.isEnd = false;
        if(StaticSctipt.currentMode == "SurvivalMode")
        {
            // Calls survivalLionSpawning at once and then every 5 seconds; it relies on
            // survivalLionParent, which Start creates in survival mode.
            InvokeRepeating("survivalLionSpawning", 0, 5);
        }
       
        missionScreen.SetActive(false);
    }

    public void onClickSensitivity()
    {
        buttonClick.Play();
        // Cycles through 1, 1.3, 1.6 and 2 and back to 1; a stored value outside these four leaves
        // the setting and the label unchanged.
        if (PlayerPrefs.GetFloat("Sensitivity") == 1)
        {
            PlayerPrefs.SetFloat("Sensitivity", 1.3f);
            sensitivityText.text = "SENSITIVITY 2 x";
        }
        else if (PlayerPrefs.GetFloat("Sensitivity") == 1.3f)
        {
            PlayerPrefs.SetFloat("Sensitivity", 1.6f);
            sensitivityText.text = "SENSITIVITY 3 x";
        }
        else if (PlayerPrefs.GetFloat("Sensitivity") == 1.6f)
        {
            PlayerPrefs.SetFloat("Sensitivity", 2);
            sensitivityText.text = "SENSITIVITY 4 x";
        }
        else if (PlayerPrefs.GetFloat("Sensitivity") == 2)
        {
            PlayerPrefs.SetFloat("Sensitivity", 1);
            sensitivityText.text = "SENSITIVITY 1 x";
        }
    }

    public void onClickPause()
    {
        buttonClick.Play();
        pauseBtn.SetActive(false);
        pauseDetail.SetActive(true);
        // Freezing time also holds back the result coroutines and lion spawning while the pause
        // panel is open.
        Time.timeScale = 0;
    }
    public void onClickContinue()
    {
        buttonClick.Play();
        Time.timeScale = 1;
        pauseBtn.SetActive(true);
        pauseDetail.SetActive(false);
    }

    public void onClickRestart()
    {
        buttonClick.Play();
        if (PlayerPrefs.GetInt("Ads") == 0)
        {
            AdsManagerKG.ShowStaticInterstitial();
            AdsManagerKG.ShowBanner();
        }
        Time.timeScale = 1;
        // The loading screen is turned on before the scene load, which replaces this scene.
        loadingScreen.SetActive(true);
        LoadCurrentScene();
    }
    public void onClickMainMenu()
    {
        buttonClick.Play();
        if (menuSound)
        {
            menuSound.GetComponent<AudioSource>().Play();
        }
        if (PlayerPrefs.GetInt("Ads") == 0)
        {
            AdsManagerKG.ShowVideoInterstitial();
            AdsManagerKG.ShowBanner();
        }
        // A scene load keeps the time scale, so from pause the main menu would open frozen.
        Time.timeScale = 1;
          
        // Build index 1 is the main menu, as also noted on StaticSctipt.storeScene.
        SceneManager.LoadScene(1);
    }

    public void LoadNextScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        
    }

    public void LoadPreviousScene()
    {
        // Loads the scene just before this one in the build order; it mirrors LoadNextScene.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }

    public void LoadCurrentScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void survivalLionSpawning()
    {
        // At most 5 lions live under the parent at once, and no more than totalKills are spawned
        // in total. For example, wave 8 spawns 8 lions, but never more than 5 at the same time.
        if(survivalLionParent.transform.childCount < 5 && survivalLionCount < totalKills)
        {
            // survivalLionCount counts lions spawned, not lions killed, so the total spawned stops
            // at totalKills whatever happens to them.
            survivalLionCount++;
            int count = survivalPositionManager.transform.GetChild(survivalRand).transform.childCount;
            // Each lion appears at a random child of the chosen spawn group, with no rotation.
            GameObject newLion = Instantiate(lionPrefab, survivalPositionManager.transform.GetChild(survivalRand).transform.GetChild(Random.Range(0, count)).transform.position, Quaternion.identity);
            // Parenting the lion is what makes it count toward the five-at-once limit checked
            // above.
            newLion.transform.parent = survivalLionParent.transform;
        }
        
    }
}
