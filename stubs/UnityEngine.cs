// Stands in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement) and the
// Android device: only what the game scripts call, plus what the host and the tests need to drive
// them. Nothing is drawn: Engine.Print shows what a player would see.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object counts as null, as in the engine.
		public static implicit operator bool (Object o) => !(o is null) && !o.destroyed;
		public static bool operator == (Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals (a, b);
		public static bool operator != (Object a, Object b) => !(a == b);
		public override bool Equals (object other) => other is Object o ? this == o : other is null && !this;
		public override int GetHashCode () => base.GetHashCode ();

		/// <summary>
		/// A GameObject is removed here at once, with its children, while Unity destroys it only
		/// after the current frame's updates.
		/// </summary>
		public static void Destroy (Object obj, float t = 0)
		{
			if (t > 0)
				Engine.Start (null, DestroyAfter (obj, t));
			else if (obj is GameObject go)
				go.Remove ();
			else if (obj)
				obj.destroyed = true;
		}

		static IEnumerator DestroyAfter (Object obj, float t)
		{
			yield return new WaitForSeconds (t);
			Destroy (obj);
		}

		public static void DontDestroyOnLoad (Object target) => ((target as Component)?.gameObject ?? (GameObject) target).kept = true;

		public static T[] FindObjectsOfType<T> () where T : Object =>
			Engine.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).OfType<T> ().ToArray ();

		public static T Instantiate<T> (T original) where T : Object
		{
			Transform source = (original as GameObject)?.transform ?? ((Component) (Object) original).transform;
			return Instantiate (original, source.position, source.rotation);
		}

		// Clones the whole hierarchy; references that point inside it are pointed at the clone's parts.
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var map = new Dictionary<Object, Object> (ReferenceEqualityComparer.Instance);
			GameObject clone = Clone ((original as GameObject) ?? ((Component) (Object) original).gameObject, map);
			clone.name += "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (Component copy in map.Values.OfType<Component> ())
				for (Type t = copy.GetType (); t != typeof (Component) && t != typeof (MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue (copy) is Object o && map.TryGetValue (o, out Object inside))
							f.SetValue (copy, inside);
			return (T) map [original];
		}

		static GameObject Clone (GameObject source, Dictionary<Object, Object> map)
		{
			var clone = new GameObject (source.name) { tag = source.tag, activeSelf = source.activeSelf };
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localRotation = source.transform.localRotation;
			map [source] = clone;
			map [source.transform] = clone.transform;
			foreach (Component c in source.components.Where (c => !(c is Transform))) {
				var copy = (Component) c.MemberwiseClone ();
				copy.gameObject = clone;
				// Unity calls Awake on an active clone inside Instantiate. Here the flags are
				// cleared, so Awake and Start both wait for the next Engine.Step.
				if (copy is MonoBehaviour b)
					b.awoken = b.started = false;
				clone.components.Add (copy);
				map [c] = copy;
			}
			for (int i = 0; i < source.transform.childCount; i++)
				Clone (source.transform.GetChild (i).gameObject, map).transform.SetParent (clone.transform, false);
			return clone;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept;
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; }

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Unity also calls OnEnable or OnDisable on the object's scripts; this stub only records
		/// the flag and prints the change.
		/// </summary>
		public void SetActive (bool value)
		{
			if (activeSelf == value)
				return;
			activeSelf = value;
			Engine.Print (name + (value ? " shown" : " hidden"));
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		/// <summary>
		/// Unity calls Awake on an added script at once when its object is active, while here Awake
		/// waits for the next Engine.Step.
		/// </summary>
		public T AddComponent<T> () where T : Component, new ()
		{
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		// Physics messages such as OnTriggerEnter reach every script on the object that has the method.
		public void SendMessage (string methodName, object value)
		{
			// A message that no script handles is ignored here, whereas Unity by default logs an
			// error for a message without a receiver.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToArray ())
				b.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?
					.Invoke (b, BindingFlags.DoNotWrapExceptions, null, new [] { value }, null);
		}

		/// <summary>
		/// Only an exact name is matched here, while Unity also reads a name containing a slash as
		/// a path through the hierarchy.
		/// </summary>
		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		public static GameObject FindGameObjectWithTag (string tag) => FindGameObjectsWithTag (tag).FirstOrDefault ();
		/// <summary>
		/// A tag that no object has gives an empty array here, while Unity throws for a tag that is
		/// not defined in the project.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.objects.Where (o => o.tag == tag && o.activeInHierarchy).ToArray ();

		internal void Remove ()
		{
			while (transform.childCount > 0)
				transform.GetChild (0).gameObject.Remove ();
			transform.SetParent (null, false);
			Engine.objects.Remove (this);
			foreach (Component c in components)
				c.destroyed = true;
			destroyed = true;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		// Runs to its first yield at once, then on later frames as Engine.Step reaches it.
		public void StartCoroutine (IEnumerator routine) => Engine.Start (this, routine);

		public void InvokeRepeating (string methodName, float time, float repeatRate) =>
			StartCoroutine (Repeat (GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), time, repeatRate));

		IEnumerator Repeat (MethodInfo method, float time, float repeatRate)
		{
			yield return new WaitForSeconds (time);
			while (true) {
				method.Invoke (this, BindingFlags.DoNotWrapExceptions, null, null, null);
				yield return new WaitForSeconds (repeatRate);
			}
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;

		public Transform parent { get => parentTransform; set => SetParent (value, true); }

		public void SetParent (Transform p, bool worldPositionStays)
		{
			Vector3 position = this.position;
			Quaternion rotation = this.rotation;
			parentTransform?.children.Remove (this);
			parentTransform = p;
			p?.children.Add (this);
			if (worldPositionStays) {
				this.position = position;
				this.rotation = rotation;
			}
		}

		public int childCount => children.Count;
		public Transform GetChild (int index) => children [index];

		public Vector3 position {
			get => parent is null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent is null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation {
			get => parent is null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent is null ? value : Quaternion.Inverse (parent.rotation) * value;
		}

		public void Rotate (float xAngle, float yAngle, float zAngle, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler (xAngle, yAngle, zAngle);
			rotation = relativeTo == Space.World ? q * rotation : rotation * q;
		}

		public void LookAt (Vector3 worldPosition, Vector3 worldUp) => rotation = Quaternion.LookRotation (worldPosition - position, worldUp);
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 right => new Vector3 (1, 0, 0);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (float d, Vector3 a) => new Vector3 (d * a.x, d * a.y, d * a.z);
		public float sqrMagnitude => x * x + y * y + z * z;
		public Vector3 normalized => (1 / (float) Math.Sqrt (sqrMagnitude)) * this;
		public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static float Distance (Vector3 a, Vector3 b) => (float) Math.Sqrt ((a - b).sqrMagnitude);
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			var u = new Vector3 (q.x, q.y, q.z);
			return (2 * Vector3.Dot (u, v)) * u + (q.w * q.w - u.sqrMagnitude) * v + (2 * q.w) * Vector3.Cross (u, v);
		}

		public static Quaternion Inverse (Quaternion q) => new Quaternion (-q.x, -q.y, -q.z, q.w);

		public static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			double half = angle * Math.PI / 360;
			Vector3 v = (float) Math.Sin (half) * axis.normalized;
			return new Quaternion (v.x, v.y, v.z, (float) Math.Cos (half));
		}

		// The engine turns about z, then x, then y.
		public static Quaternion Euler (float x, float y, float z) =>
			AngleAxis (y, Vector3.up) * AngleAxis (x, Vector3.right) * AngleAxis (z, Vector3.forward);

		public static Quaternion LookRotation (Vector3 forward, Vector3 upwards)
		{
			Vector3 f = forward.normalized, r = Vector3.Cross (upwards, f).normalized, u = Vector3.Cross (f, r);
			float trace = r.x + u.y + f.z;
			if (trace > 0) {
				float s = (float) Math.Sqrt (trace + 1) * 2;
				return new Quaternion ((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			}
			if (r.x > u.y && r.x > f.z) {
				float s = (float) Math.Sqrt (1 + r.x - u.y - f.z) * 2;
				return new Quaternion (s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z) {
				float s = (float) Math.Sqrt (1 + u.y - r.x - f.z) * 2;
				return new Quaternion ((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			float t = (float) Math.Sqrt (1 + f.z - r.x - u.y) * 2;
			return new Quaternion ((f.x + r.z) / t, (f.y + u.z) / t, t / 4, (r.y - u.x) / t);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();
		public static int Range (int min, int max) => max <= min ? min : random.Next (min, max);
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		// The host sets the touches of the next frame; the frame clears them.
		public static Touch[] touches = new Touch [0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch (int index) => touches [index];
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Prefs live in memory for this process only, while Unity saves them on the device, so
		/// there they survive a restart.
		/// </summary>
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object> ();
		public static int GetInt (string key) => prefs.TryGetValue (key, out object v) && v is int i ? i : 0;
		public static void SetInt (string key, int value) => prefs [key] = value;
		public static float GetFloat (string key) => prefs.TryGetValue (key, out object v) && v is float f ? f : 0;
		public static void SetFloat (string key, float value) => prefs [key] = value;
		public static void DeleteAll () => prefs.Clear ();
	}

	public static class Application
	{
		public static void OpenURL (string url) => Engine.Print ("Opens " + url);
	}

	public static class Debug
	{
		public static void Log (object message) => Engine.Print ("Log: " + message);
	}

	public class AudioClip : Object { }
	public class Sprite : Object { }
	public class Camera : Component { }
	public class Collider : Component { }

	public class NavMeshAgent : Component
	{
		public float speed;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Nothing ends playback here, so isPlaying stays true until Pause; in Unity it turns false
		/// when a clip finishes.
		/// </summary>
		public void Play () => isPlaying = true;
		public void Pause () => isPlaying = false;
	}

	public class Animation : Component
	{
		string playing;

		public void CrossFade (string animation, float fadeLength)
		{
			if (playing != animation)
				Engine.Print (gameObject.name + " plays " + animation);
			playing = animation;
		}

		public bool IsPlaying (string animation) => playing == animation;
	}

	// The device has no other app installed: no package has a launch intent.
	public class AndroidJavaObject
	{
		public T GetStatic<T> (string fieldName) => (T) (object) new AndroidJavaObject ();
		public T Call<T> (string methodName, params object[] args) =>
			methodName == "getLaunchIntentForPackage" ? default : (T) (object) new AndroidJavaObject ();
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) { }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		string value = "";

		public string text {
			get => value;
			set {
				if (this.value != value)
					Engine.Print (gameObject.name + ": " + value);
				this.value = value;
			}
		}
	}

	public class Image : Component
	{
		float fill = 1;
		public Color color = new Color (1, 1, 1, 1);
		public float fillAmount { get => fill; set => fill = Math.Clamp (value, 0, 1); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		// The host builds the loaded scene's objects here.
		public static event Action<Scene> sceneLoaded;

		// Takes effect at the end of the frame.
		public static void LoadScene (int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
		public static Scene GetActiveScene () => new Scene { buildIndex = Engine.scene };
		/// <summary>
		/// Unity's sceneLoaded also passes a LoadSceneMode, while this event carries only the
		/// scene.
		/// </summary>
		internal static void Loaded () => sceneLoaded?.Invoke (GetActiveScene ());
	}
}
