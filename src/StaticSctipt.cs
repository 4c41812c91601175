/*
 * Holds static state shared across scripts and scenes: the chosen level, survival wave, mode, kill
 * counters and end-of-round flags. Player resets most of these in Start and reads them every
 * frame. Statics last until the app quits but are never saved.
 */
using UnityEngine;

public class StaticSctipt : MonoBehaviour {

    public static int LevelSelected = 4;
    public static int SurvivalSelectedLevel = 1;

    public static bool isShoot;
    public static bool isEnd;
    public static int privevioGames = 1;
    public static bool GameOver;
    public static int kills; // to work
    public static int killsCountToView; // only to show in game screen
    public static int headShoot;
    public static int bodyShoot;
    public static string currentMode = "SurvivalMode";

    public static bool Attacked;

    public static bool LevelCleared;
    public static bool triggerChecker;
    public static bool animalHunted;
    public static bool animalKilledByLion;
    public static float life;
    public static int storeScene; //1 is main menu

    public static bool showLocalAd;
}
