// Plays the engine's part for the game scripts: Scenes builds each scene as the code loads it, and
// Host runs frames and turns typed lines into button presses, time, touches, shots, bites and lions
// at the player.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
	static void Main ()
	{
		Start ();
		for (string line; (line = Console.ReadLine ()) != null && line != "quit";) {
			if (Console.IsInputRedirected)
				Console.WriteLine ("> " + line);
			Do (line);
		}
	}

	// Opens build index 0, as the game starts.
	public static void Start ()
	{
		SceneManager.sceneLoaded -= Scenes.Build;
		SceneManager.sceneLoaded += Scenes.Build;
		SceneManager.LoadScene (0);
		Frame ();
	}

	public static void Do (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		if (double.TryParse (words [0], NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds)) {
			for (int i = 0; i < Math.Round (seconds / Engine.frameTime); i++)
				Frame ();
			return;
		}
		string name = string.Join (" ", words.Skip (1).SkipLast (words [0] == "shoot" ? 2 : 0));
		GameObject target = GameObject.Find (name);
		if (words [0] is "shoot" or "bite" or "enter" or "leave" && target == null) {
			Console.WriteLine ("Nothing here is named " + name + ".");
			return;
		}
		switch (words [0]) {
		case "open":
			// Stands in for the main menu, mode choice and store screens.
			if (words.Length > 2)
				StaticSctipt.currentMode = words [2];
			SceneManager.LoadScene (int.Parse (words [1]));
			break;
		case "drag":
			Input.touches = new [] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2 (float.Parse (words [1], CultureInfo.InvariantCulture), 0) } };
			break;
		case "shoot":
			Shoot (target, int.Parse (words [^2]), words [^1] == "head");
			break;
		case "bite":
			target.GetComponent<AnimalsDamageManager> ().LionAttacked ();
			break;
		case "enter":
		case "leave":
			GameObject.Find ("Player").SendMessage (words [0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", target.GetComponent<Collider> ());
			break;
		default:
			Press (words [0], words.Skip (1).Select (int.Parse).Cast<object> ().ToArray ());
			break;
		}
		Frame ();
	}

	// Runs a frame, and one more after a scene load so that its scripts have started.
	static void Frame ()
	{
		while (Engine.Step ()) {
		}
	}

	static void Press (string method, object[] args)
	{
		foreach (MonoBehaviour script in UnityEngine.Object.FindObjectsOfType<MonoBehaviour> ().Where (s => s.GetType ().Assembly == typeof (Player).Assembly)) {
			MethodInfo m = script.GetType ().GetMethod (method, BindingFlags.Public | BindingFlags.Instance);
			if (m != null && m.GetParameters ().Length == args.Length) {
				m.Invoke (script, BindingFlags.DoNotWrapExceptions, null, args, null);
				return;
			}
		}
		Console.WriteLine ("No button here calls " + method + ".");
	}

	// The gun sets isShoot, the hit collider reaches the shot trigger, and the hit is applied.
	static void Shoot (GameObject target, int damage, bool head)
	{
		Transform part = Enumerable.Range (0, target.transform.childCount).Select (target.transform.GetChild).First (c => c.tag == (head ? "Head" : "Body"));
		StaticSctipt.isShoot = true;
		UnityEngine.Object.FindObjectsOfType<Gameplay> () [0].gameObject.SendMessage ("OnTriggerStay", part.GetComponent<Collider> ());
		StaticSctipt.isShoot = false;
		float distance = Vector3.Distance (GameObject.Find ("Player").transform.position, target.transform.position);
		LionDamageManager lion = target.GetComponent<LionDamageManager> ();
		if (lion)
			lion.ApplyDamage (damage, Vector3.zero, distance, 0, head);
		else
			target.GetComponent<AnimalsDamageManager> ().ApplyDamage (damage, Vector3.zero, distance, 0, head);
	}
}
