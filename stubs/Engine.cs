// Stands in for the Unity engine's frame loop and screen. The host calls Step to play each frame;
// what a player would see is printed as it changes during frames and presses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		public const double frameTime = 0.02;
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static int pendingScene = -1, scene = -1;
		static readonly List<Routine> routines = new List<Routine> ();
		static double time;
		static int frame;
		static bool printing = true;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double at;
			public int frame;
		}

		internal static void Print (string line)
		{
			if (printing)
				Console.WriteLine (line);
		}

		// Runs a routine to its next yield; it waits for a later frame, and scaled time if it asked for it.
		internal static void Start (MonoBehaviour owner, IEnumerator body) => Resume (new Routine { owner = owner, body = body });

		static void Resume (Routine r)
		{
			if (!r.body.MoveNext ())
				return;
			r.at = time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
			r.frame = frame;
			routines.Add (r);
		}

		// Calls action on the next frame, as an SDK's callbacks arrive.
		internal static void Later (Action action) => Start (null, Then (action));

		static IEnumerator Then (Action action)
		{
			yield return null;
			action ();
		}

		// One frame; true when it ended by loading a scene.
		public static bool Step ()
		{
			frame++;
			Time.deltaTime = (float) frameTime * Time.timeScale;
			time += Time.deltaTime;
			foreach (MonoBehaviour b in Live ().Where (b => !b.awoken)) {
				b.awoken = true;
				Call (b, "Awake");
			}
			foreach (MonoBehaviour b in Live ().Where (b => !b.started)) {
				b.started = true;
				Call (b, "Start");
			}
			foreach (MonoBehaviour b in Live ().Where (b => b.started))
				Call (b, "Update");
			foreach (Routine r in routines.Where (r => r.frame < frame && time >= r.at - 1e-6).ToArray ()) {
				routines.Remove (r);
				if (r.owner is null || r.owner.gameObject.activeInHierarchy)
					Resume (r);
			}
			Input.touches = new Touch [0];
			if (pendingScene < 0)
				return false;
			printing = false;
			foreach (GameObject o in objects.Where (o => o.transform.parent is null && !o.kept).ToArray ())
				o.Remove ();
			scene = pendingScene;
			pendingScene = -1;
			SceneManager.Loaded ();
			printing = true;
			return true;
		}

		// A fresh start for a test: no objects, no routines, no pending load.
		public static void Reset ()
		{
			foreach (GameObject o in objects.ToArray ())
				o.Remove ();
			routines.Clear ();
			time = frame = 0;
			pendingScene = scene = -1;
			Time.timeScale = 1;
			Input.touches = new Touch [0];
		}

		static IEnumerable<MonoBehaviour> Live () =>
			objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).OfType<MonoBehaviour> ().ToArray ()
				.Where (b => b.gameObject.activeInHierarchy);

		static void Call (MonoBehaviour b, string method) =>
			b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?
				.Invoke (b, BindingFlags.DoNotWrapExceptions, null, null, null);
	}
}
