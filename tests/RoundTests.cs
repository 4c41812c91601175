/*
 * Plays rounds in scene 5, in story and survival mode, driving them with Host.Do commands such as
 * shoot, bite, enter and leave. Results are read from StaticSctipt, PlayerPrefs and the objects
 * shown. Story sets the level and opens the round, while the survival tests set
 * SurvivalSelectedLevel first and count lions by tag. The tests cover the mission screen and time
 * scale, wave spawning and its cap, the pause menu, health bars, animal movement, the player's
 * life, shot counting, and a lost animal outranking a kill.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests : Play
{
	/// <summary>
	/// Counting by tag takes in both placed lions and spawned clones.
	/// </summary>
	static GameObject[] Lions () => GameObject.FindGameObjectsWithTag ("Lion");

	static void Story (int level)
	{
		StaticSctipt.LevelSelected = level;
		Open (5);
	}

	[Fact]
	public void StoryLevelIsClearedWhenItsKillsAreReached ()
	{
		Story (1);
		Assert.Equal ("Kill  1  Lion.", TextOf ("Mission"));
		// The mission screen holds the time scale at 0 until onClickOk sets it back to 1.
		Assert.Equal (0, Time.timeScale);
		Do ("onClickOk");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Shown ("Mission Screen"));
		Do ("shoot Lion 1 100 body");
		Assert.Equal ("1/1", TextOf ("Kills"));
		Do ("3.1");
		// Clearing level 1 stores 1 in Levels and moves to scene 6.
		Assert.Equal (1, PlayerPrefs.GetInt ("Levels"));
		Assert.Equal (6, Scene);
		Assert.True (Shown ("Level Cleared"));
	}

	[Fact]
	public void SurvivalWaveSpawnsAndNeedsAsManyKillsAsItsNumber ()
	{
		PlayerPrefs.SetInt ("SurvivalLevel", 2);
		StaticSctipt.SurvivalSelectedLevel = 3;
		// Left over from an earlier round.
		StaticSctipt.headShoot = 5;
		StaticSctipt.triggerChecker = false;
		Open (5, "SurvivalMode");
		// Wave 3 sets kills to 3 as soon as the round opens, and the stale headShoot of 5 is
		// reset, so one head shot later reads 1.
		Assert.Equal (3, StaticSctipt.kills);
		Do ("onClickOk");
		Assert.Single (Lions ());
		Do ("shoot Lion(Clone) 100 head", "5.1");
		Assert.Equal (1, StaticSctipt.headShoot);
		Assert.Single (Lions ());
		// Only one lion is alive at first, and a second appears after the "10" step; the last two
		// kills clear wave 3 and raise SurvivalLevel from 2 to 3.
		Do ("10");
		Assert.Equal (2, Lions ().Length);
		Do ("shoot Lion(Clone) 100 body", "4.1", "shoot Lion(Clone) 100 body", "3.1");
		Assert.Equal (6, Scene);
		Assert.Equal (3, PlayerPrefs.GetInt ("SurvivalLevel"));
	}

	[Fact]
	public void SurvivalKeepsAtMostFiveLionsAlive ()
	{
		StaticSctipt.SurvivalSelectedLevel = 7;
		Open (5, "SurvivalMode");
		// By the 25.1 step wave 7 has 5 lions alive; after a kill and a further step there are
		// still 5, so a killed lion is replaced but 5 is the most alive at once.
		Do ("onClickOk", "25.1");
		Assert.Equal (5, Lions ().Length);
		Do ("shoot Lion(Clone) 100 body", "5");
		Assert.Equal (5, Lions ().Length);
		Assert.Equal (1, StaticSctipt.killsCountToView);
	}

	[Fact]
	public void SurvivalLionsComeFromEverySpawnPointOfTheArea ()
	{
		// Wave 100 has more lions than the loop's 60 spawns, which land on exactly 3 distinct
		// positions.
		StaticSctipt.SurvivalSelectedLevel = 100;
		Open (5, "SurvivalMode");
		Player round = Find ("Round").GetComponent<Player> ();
		var points = new System.Collections.Generic.HashSet<Vector3> ();
		for (int i = 0; i < 60; i++) {
			round.survivalLionSpawning ();
			GameObject lion = Find ("Lion(Clone)");
			points.Add (lion.transform.position);
			Object.Destroy (lion);
		}
		Assert.Equal (3, points.Count);
	}

	[Fact]
	public void InRoundMenuStepsSensitivityPausesRestartsAndLeaves ()
	{
		PlayerPrefs.SetFloat ("Sensitivity", 1);
		Story (1);
		Do ("onClickOk", "onClickPause");
		Assert.Equal (0, Time.timeScale);
		Assert.Equal ("SENSITIVITY 1 x", TextOf ("Sensitivity"));
		// Each press steps sensitivity 1, 2, 3, 4 and back to 1, and the key is saved, ending at
		// 1.
		foreach (string step in new [] { "2", "3", "4", "1" }) {
			Do ("onClickSensitivity");
			Assert.Equal ("SENSITIVITY " + step + " x", TextOf ("Sensitivity"));
		}
		Assert.Equal (1, PlayerPrefs.GetFloat ("Sensitivity"));
		Do ("onClickContinue");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Shown ("Pause Menu"));

		Do ("shoot Lion 1 50 body", "onClickPause");
		// Calling onClickRestart on the Round's Player must restore time scale 1 and reload scene
		// 5, with the damaged lion back at 100 hp and the mission screen shown.
		Find ("Round").GetComponent<Player> ().onClickRestart ();
		Assert.Equal (1, Time.timeScale);
		Do ("0.02");
		Assert.Equal (5, Scene);
		Assert.Equal (100, Find ("Lion 1").GetComponent<LionDamageManager> ().hp);
		Assert.True (Shown ("Mission Screen"));

		Do ("onClickOk", "onClickPause", "onClickMainMenu");
		Assert.Equal (1, Scene);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void LionHealthBarFacesTheCameraWhilePartlyDamagedAndAKillCountsOnce ()
	{
		Story (7);
		Do ("onClickOk");
		// Turning the camera 90 degrees lets the health bar's facing be checked against world
		// right.
		Find ("Main Camera").transform.rotation = Quaternion.Euler (0, 90, 0);
		Do ("shoot Lion 1 50 body", "0.5");
		Assert.True (Shown ("Lion 1 Health"));
		Assert.Equal (0.5f, Find ("Lion 1 Health").GetComponent<Image> ().fillAmount);
		Assert.True (Vector3.Distance (Find ("Lion 1 Health Bar").transform.rotation * Vector3.forward, Vector3.right) < 1e-4);
		Assert.False (Shown ("Lion 2 Health"));
		// Two more 50-point shots on a lion already at 50 still add only one kill.
		Do ("shoot Lion 1 50 body", "shoot Lion 1 50 body", "0.5");
		Assert.False (Shown ("Lion 1 Health"));
		Assert.Equal (1, StaticSctipt.kills);
		Assert.Equal ("1/2", TextOf ("Kills"));
		// After the "4" step the dead lion is gone, leaving one.
		Do ("4");
		Assert.Single (Lions ());
	}

	[Fact]
	public void AnimalsWalkOrIdleAndRunFromALionWithinRange ()
	{
		Story (1);
		Do ("onClickOk");
		Assert.Contains ("Deer Model plays walk", screen.ToString ());
		Animation zebra = Find ("Zebra Model").GetComponent<Animation> ();
		Assert.True (zebra.IsPlaying ("idle"));
		// A lion 10 units from the zebra is within range, so the zebra switches from idle to run
		// at speed 3.5.
		Find ("Lion 1").transform.position = Find ("Zebra").transform.position + new Vector3 (10, 0, 0);
		Do ("0.1");
		Assert.True (zebra.IsPlaying ("run"));
		Assert.Equal (3.5f, Find ("Zebra").GetComponent<NavMeshAgent> ().speed);
	}

	[Theory]
	[InlineData ("shoot Zebra 10 body", "You killed animal.")]
	[InlineData ("bite Deer", "Animal Killed by Lion.")]
	public void LosingAnAnimalLosesTheRound (string command, string outcome)
	{
		Story (1);
		Do ("onClickOk", command, "3.1");
		Assert.Equal (6, Scene);
		Assert.Equal (outcome, TextOf ("Outcome"));
	}

	[Fact]
	public void ALionAtThePlayerDrainsLifeUntilTheRoundIsLost ()
	{
		Story (1);
		Do ("onClickOk", "enter Lion 1", "1");
		float bitten = StaticSctipt.life;
		// A second next to the lion leaves life between 0.85 and 0.95, mirrored by the life bar;
		// leaving lets it recover, and a longer stay sets Attacked, shows the crack screen and
		// loses the round.
		Assert.InRange (bitten, 0.85f, 0.95f);
		Assert.Contains ("Blood Screen shown", screen.ToString ());
		Assert.Equal (bitten, Find ("Life Bar").GetComponent<Image> ().fillAmount, 3);
		Do ("leave Lion 1", "2");
		Assert.True (StaticSctipt.life > bitten);
		Do ("enter Lion 1", "12");
		Assert.True (StaticSctipt.Attacked);
		Assert.True (Shown ("Crack Screen"));
		Do ("3");
		Assert.Equal ("You were Killed.", TextOf ("Outcome"));
	}

	[Fact]
	public void AShotRegistersOnceASecond ()
	{
		// Left over from an earlier round.
		StaticSctipt.bodyShoot = 5;
		Story (7);
		Do ("onClickOk", "shoot Lion 1 10 head");
		Assert.Equal (1, StaticSctipt.headShoot);
		Assert.Equal ("1", TextOf ("Head Shots"));
		Assert.True (Find ("Head Shot Sound").GetComponent<AudioSource> ().isPlaying);
		Assert.True (Shown ("Head Shot Animation"));
		// This body shot comes in the same second as the head shot and is ignored, so bodyShoot
		// stays 0; after the "1" step the next body shot registers.
		Do ("shoot Lion 2 10 body");
		Assert.Equal (0, StaticSctipt.bodyShoot);
		Do ("1", "shoot Lion 2 10 body");
		Assert.False (Shown ("Head Shot Animation"));
		Assert.Equal ("1", TextOf ("Body Shots"));
	}

	[Fact]
	public void LosingAnAnimalOutranksAKillInTheSameFrame ()
	{
		Story (1);
		Do ("onClickOk");
		// The kill and the animal loss are applied directly, in that order, before any step runs;
		// the loss still decides the outcome and Levels stays 0.
		Find ("Lion 1").GetComponent<LionDamageManager> ().ApplyDamage (100, Vector3.zero, 0, 0, false);
		Find ("Deer").GetComponent<AnimalsDamageManager> ().LionAttacked ();
		Do ("3.1");
		Assert.False (StaticSctipt.LevelCleared);
		Assert.Equal (0, PlayerPrefs.GetInt ("Levels"));
		Assert.Equal ("Animal Killed by Lion.", TextOf ("Outcome"));
	}

	[Theory]
	[InlineData ("NormalMode", "Levels", "Lion 1")]
	[InlineData ("SurvivalMode", "SurvivalLevel", "Lion(Clone)")]
	public void ReplayingAnEarlierStageKeepsProgress (string mode, string key, string lion)
	{
		// Stored progress of 4 is beyond the replayed stage 1, and clearing that stage leaves the
		// 4 in place for both modes.
		PlayerPrefs.SetInt (key, 4);
		StaticSctipt.LevelSelected = StaticSctipt.SurvivalSelectedLevel = 1;
		Open (5, mode);
		Do ("onClickOk", "shoot " + lion + " 100 body", "3.1");
		Assert.True (StaticSctipt.LevelCleared);
		Assert.Equal (4, PlayerPrefs.GetInt (key));
	}
}
