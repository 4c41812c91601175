// Builds, in code, the objects and field values that each scene with scripts here would hold.
using System;
using SWS;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each builder creates one scene's objects and fills the public fields of the game's scripts with
/// them. Those scripts get Awake and Start on the next Engine.Step, because Host.Frame steps once
/// more after a load.
/// </summary>
static class Scenes
{
	/// <summary>
	/// Indexed by build index, so loading an index outside 0 to 7 throws here before anything is
	/// built.
	/// </summary>
	static readonly string[] names = { "intro", "main menu", "mode choice", "level selection", "gun selection", "gameplay", "game over", "store" };

	// Each story level's kill target, as Player.LevelSelected sets it.
	const string targets = "111111222333333444444555556677";

	public static void Build (Scene scene)
	{
		// This uses Console.WriteLine because Engine.Step silences Engine.Print while the scene
		// loads. The header is the one line a load shows; the SetActive calls and label texts
		// below print nothing.
		Console.WriteLine ("== build index " + scene.buildIndex + ": " + names [scene.buildIndex]);
		switch (scene.buildIndex) {
		case 0:
			Intro ();
			break;
		case 3:
			Levels ();
			break;
		case 4:
			Guns ();
			break;
		case 5:
			Round ();
			break;
		case 6:
			End ();
			break;
		default:
			Console.WriteLine ("This screen has no scripts in this project. Type: open 3 NormalMode, open 3 SurvivalMode, open 4 ...");
			break;
		}
	}

	static GameObject New (string name, GameObject parent = null, bool active = true)
	{
		var o = new GameObject (name);
		// With false the new object keeps a zero local position, so it sits where its parent is;
		// callers set localPosition or position afterwards.
		o.transform.SetParent (parent?.transform, false);
		// An inactive object, and everything under it, is skipped by GameObject.Find, by
		// FindObjectsOfType and by the frame's Awake, Start and Update calls until something shows
		// it.
		o.SetActive (active);
		return o;
	}

	static T New<T> (string name, GameObject parent = null, bool active = true) where T : Component, new () => New (name, parent, active).AddComponent<T> ();

	static Text Label (string name, GameObject parent = null, string text = "")
	{
		Text label = New<Text> (name, parent);
		label.text = text;
		return label;
	}

	static void Intro ()
	{
		New<AdsManagerKG> ("Ads Manager");
		PrivevioGameScript intro = New<PrivevioGameScript> ("Intro");
		intro.menuSound = New<AudioSource> ("MenuSound");
		intro.loading = Label ("Loading", null, "Loading");
		intro.shg = New ("Splash");
		intro.dsf = New ("Screen Fader");
		// Starts fully transparent, so the fader covers nothing until its fade runs.
		intro.dsf.AddComponent<Image> ().color = new Color (0, 0, 0, 0);
		intro.dsf.AddComponent<DefaultScreenFader> ();
		intro.localAd = New ("Flying Saucer Ad", null, false);
		intro.gA = New<GoogleAnalyticsV4> ("Analytics");
	}

	/// <summary>
	/// Each of the 30 level buttons holds a hidden Unlocked part (number label and hidden
	/// highlight) and a shown Locked part. Before any script runs, every level therefore shows as
	/// locked.
	/// </summary>
	static void Levels ()
	{
		LevelSelection s = New<LevelSelection> ("Level Selection");
		s.buttonClick = s.gameObject.AddComponent<AudioSource> ();
		s.gA = New<GoogleAnalyticsV4> ("Analytics");
		s.normalMode = New ("Story Panel", null, false);
		s.levelsButton = New ("Level Buttons", s.normalMode);
		for (int i = 1; i <= 30; i++) {
			GameObject button = New ("Level " + i, s.levelsButton);
			GameObject unlocked = New ("Level " + i + " Unlocked", button, false);
			Label ("Level " + i + " Number", unlocked, i.ToString ());
			New ("Level " + i + " Highlight", unlocked, false);
			New ("Level " + i + " Locked", button);
		}
		s.survivalMode = New ("Survival Panel", null, false);
		s.levelText = Label ("Wave", s.survivalMode);
		s.prevButton = New ("Previous Wave", s.survivalMode);
		s.nextButton = New ("Next Wave", s.survivalMode);
	}

	static void Guns ()
	{
		GunSelection s = New<GunSelection> ("Gun Selection");
		s.buttonClick = s.gameObject.AddComponent<AudioSource> ();
		s.gA = New<GoogleAnalyticsV4> ("Analytics");
		s.Guns = New ("Guns");
		// The four guns start hidden, so their GunRotator scripts get no Start or Update until one
		// is shown.
		for (int i = 0; i < 4; i++)
			New<GunRotator> ("Gun " + i, s.Guns, false);
		s.prevButton = New ("Previous Gun");
		s.nextButton = New ("Next Gun");
		s.confirmationScreen = New ("Buy Confirmation", null, false);
		s.insufficientCash = New ("Insufficient Cash", null, false);
		s.loadingScreen = New ("Loading Screen", null, false);
		s.buyButton = New ("Buy Button", null, false);
		s.lockImage = New ("Lock", null, false);
		s.currentCash = Label ("Cash");
		s.priceDetail = New ("Price Detail", null, false);
		s.gunPrice = Label ("Price", s.priceDetail);
	}

	static void Round ()
	{
		// The Player script sits on the Round object. The object named Player is the rig that Host
		// looks up by name for shot distance and for the enter and leave messages, which reach the
		// AttackedScript added to it below.
		Player round = New<Player> ("Round");
		round.buttonClick = round.gameObject.AddComponent<AudioSource> ();
		round.gA = New<GoogleAnalyticsV4> ("Analytics");
		round.player = New ("Player");
		round.player.AddComponent<Collider> ();
		New<Camera> ("Main Camera", round.player).gameObject.tag = "MainCamera";
		round.guns = New ("Player Guns", round.player);
		for (int i = 0; i < 4; i++)
			New ("Gun " + i, round.guns, false);
		AttackedScript attacked = round.player.AddComponent<AttackedScript> ();
		attacked.playerScript = round;
		attacked.bloodScreen = New ("Blood Screen", null, false);
		attacked.lifeImage = New<Image> ("Life Bar");
		// This is the only Gameplay in the scene and sits under the active Player, so the first
		// result of Host.Shoot's FindObjectsOfType<Gameplay> is this one.
		Gameplay shots = New<Gameplay> ("Crosshair", round.player);
		shots.headShootText = Label ("Head Shots", null, "0");
		shots.bodyShootText = Label ("Body Shots", null, "0");
		shots.headShotSound = New<AudioSource> ("Head Shot Sound");
		shots.bodyShotSound = New<AudioSource> ("Body Shot Sound");
		shots.headShotAnim = New ("Head Shot Animation", null, false);
		New ("Headshot Parent").tag = "HeadshotParent";
		round.missionScreen = New ("Mission Screen", null, false);
		round.missionText = Label ("Mission", round.missionScreen);
		round.missionNo = Label ("Mission No", round.missionScreen);
		round.kills = Label ("Kills");
		round.pauseBtn = New ("Pause Button", null, false);
		round.pauseDetail = New ("Pause Menu", null, false);
		round.sensitivityText = Label ("Sensitivity", round.pauseDetail);
		round.loadingScreen = New ("Loading Screen");
		round.crackScreen = New ("Crack Screen", null, false);

		// Assets: neither found nor run until instantiated.
		GameObject assets = New ("Assets", null, false);
		// The lion prefab lies under the inactive Assets object, so its scripts never run and Find
		// skips it. A copy made by Instantiate has no parent and is active, and its health bar's
		// reference is pointed at the copy's own LionDamageManager.
		round.lionPrefab = Lion ("Lion", assets, Vector3.zero);
		// One HEADSHOT label is shared by every deer and zebra in all 30 levels.
		GameObject headshotText = Label ("Headshot Text", assets, "HEADSHOT").gameObject;

		round.positionManager = New ("Start Positions");
		round.levelManager = New ("Level Manager");
		// Start n and Level n share the point (n*200, 0, 0); level 3, for instance, sits at (600,
		// 0, 0). Every level starts hidden, so names repeated in each level, such as Lion 1, Deer
		// and Zebra, reach only the objects of whichever level is active when Host calls
		// GameObject.Find.
		for (int n = 1; n <= 30; n++) {
			var place = new Vector3 (n * 200, 0, 0);
			New ("Start " + n, round.positionManager).transform.position = place;
			GameObject level = New ("Level " + n, round.levelManager, false);
			level.transform.position = place;
			// Subtracting '0' turns the level's digit into a count. Level 7 reads '2' and gets
			// lions at local (5, 0, 30) and (10, 0, 30), which is world (1405, 0, 30) and (1410,
			// 0, 30).
			for (int i = 1; i <= targets [n - 1] - '0'; i++)
				Lion ("Lion " + i, level, new Vector3 (i * 5, 0, 30));
			// The deer walks within a lion's reach and runs at once; the zebra idles far away.
			Animal ("Deer", level, new Vector3 (0, 0, 20), false, headshotText);
			Animal ("Zebra", level, new Vector3 (-40, 0, 0), true, headshotText);
		}
		round.survivalPositionManager = New ("Survival Areas");
		// Areas lie at x = -200, -400 and -600, with three spawn points each at local x -10, 0 and
		// 10 and z 40; spawn point 2.3 is at world (-390, 0, 40).
		for (int a = 1; a <= 3; a++) {
			GameObject area = New ("Survival Area " + a, round.survivalPositionManager);
			area.transform.position = new Vector3 (-a * 200, 0, 0);
			for (int p = 1; p <= 3; p++)
				New ("Spawn Point " + a + "." + p, area).transform.localPosition = new Vector3 (p * 10 - 20, 0, 40);
		}
	}

	static GameObject Lion (string name, GameObject parent, Vector3 position)
	{
		// The root carries the tag, a collider, the Animation and the LionDamageManager, so
		// LionDamageManager's GetComponent<Animation> finds it on the same object. Its children
		// are, in order, the Head and Body colliders and the health bar.
		GameObject lion = New (name, parent);
		lion.tag = "Lion";
		lion.transform.localPosition = position;
		lion.AddComponent<Collider> ();
		lion.AddComponent<Animation> ();
		LionDamageManager damage = lion.AddComponent<LionDamageManager> ();
		Parts (lion);
		CameraFacingBillboard bar = New<CameraFacingBillboard> (name + " Health Bar", lion);
		bar.lionDamageManager = damage;
		New<Image> (name + " Health", bar.gameObject, false);
		New<Image> (name + " Health Frame", bar.gameObject, false);
		return lion;
	}

	static void Animal (string name, GameObject parent, Vector3 position, bool idle, GameObject headshotText)
	{
		GameObject animal = New (name, parent);
		animal.transform.localPosition = position;
		// Unlike the lion, the animal keeps its Animation on a child Model object, so
		// GetComponent<Animation> on the animal's root finds none.
		New<Animation> (name + " Model", animal);
		Parts (animal);
		animal.AddComponent<navMove> ();
		animal.AddComponent<NavMeshAgent> ();
		animal.AddComponent<AudioSource> ();
		AnimalsDamageManager a = animal.AddComponent<AnimalsDamageManager> ();
		a.startIdle = idle;
		a.headshotAnimText = headshotText;
		a.deathSound = new AudioClip ();
	}

	// The colliders that a shot hits.
	static void Parts (GameObject body)
	{
		// Host.Shoot picks these by tag among the body's direct children. Each body needs a child
		// tagged Head and one tagged Body, or First throws. They are named after the body, such as
		// Lion 2 Head.
		New<Collider> (body.name + " Head", body).gameObject.tag = "Head";
		New<Collider> (body.name + " Body", body).gameObject.tag = "Body";
	}

	static void End ()
	{
		// The outcome, summary, popup, loading and reward panels start hidden, while the Next,
		// Remove Ads and Free Cash buttons and the cash label show from the start.
		GameOver s = New<GameOver> ("Game Over");
		s.ButtonClick = s.gameObject.AddComponent<AudioSource> ();
		s.gA = New<GoogleAnalyticsV4> ("Analytics");
		s.gameOver = New ("Round Lost", null, false);
		s.goDisplayText = Label ("Outcome", s.gameOver);
		s.levelCleared = New ("Level Cleared", null, false);
		s.allLevelsCleared = New ("All Levels Cleared", null, false);
		s.RateUsScreen = New ("Rate Us Popup", null, false);
		s.LoadingScreen = New ("Loading Screen", null, false);
		s.missionSummaryScreen = New ("Mission Summary", null, false);
		s.winText = Label ("Win", s.missionSummaryScreen);
		s.killsXText = Label ("Kills x", s.missionSummaryScreen);
		s.killsText = Label ("Kills Cash", s.missionSummaryScreen);
		s.headshotXText = Label ("Head Shots x", s.missionSummaryScreen);
		s.headshotText = Label ("Head Shots Cash", s.missionSummaryScreen);
		s.totalText = Label ("Total", s.missionSummaryScreen);
		s.nextBtn = New ("Next Button");
		s.currentCash = Label ("Cash");
		s.removeAds = New ("Remove Ads Button");
		s.rewardedVideoButton = New ("Free Cash Button");
		s.freeCashButtonText = Label ("Free Cash", s.rewardedVideoButton);
		s.reward = New ("Reward Panel", null, false);
		GameObject box = New ("Reward Box", s.reward);
		Label ("Reward Title", box);
		Label ("Reward Message", box);
		s.localAd = New ("Flying Saucer Ad", null, false);
	}
}
