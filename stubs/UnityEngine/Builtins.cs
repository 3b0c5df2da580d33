// Stand-in for the Unity engine's built-in components and services (physics, camera, audio, input, GUI, PlayerPrefs): plain C#, not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Behaviour
	{
		/// <summary>How far from the object's position a ray still meets it.</summary>
		internal virtual float reach { get { return 0.5f; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3 (1f, 1f, 1f);
		internal override float reach { get { return size.magnitude / 2f; } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collision
	{
		public readonly GameObject gameObject;
		public Collision (GameObject other) { gameObject = other; }
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest active object with an enabled collider that the ray passes within reach of,
		/// leaving out colliders the ray starts inside.
		/// </summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default (RaycastHit);
			Vector3 d = direction.normalized;
			float best = maxDistance;
			foreach (GameObject g in Engine.objects)
			{
				Collider c = g.GetComponent<Collider> ();
				if (c == null || !c.enabled || !g.activeInHierarchy) continue;
				Vector3 to = g.transform.position - origin;
				float t = Vector3.Dot (to, d);
				if (to.magnitude <= c.reach || t < 0f || t > best || (to - d * t).magnitude > c.reach) continue;
				best = t;
				hitInfo.transform = g.transform;
			}
			return hitInfo.transform != null;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		/// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.objects)
					if (g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera> () is Camera c && c.enabled) return c;
				return null;
			}
		}
	}

	public class Canvas : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		public float volume = 1f;
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class Animator : Behaviour
	{
		/// <summary>The trigger set last.</summary>
		public string trigger;
		public void SetTrigger (string name) { trigger = name; }
	}

	public class HideInInspector : Attribute
	{
	}

	public enum KeyCode { E = 101, Q = 113 }

	/// <summary>Axes moved and keys released in this frame, set by the start for what the player does; cleared at the frame's end.</summary>
	public static class Input
	{
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode> ();

		public static float GetAxis (string axisName) { return axes.TryGetValue (axisName, out float v) ? v : 0f; }
		public static bool GetKeyUp (KeyCode key) { return keysUp.Contains (key); }
	}

	public static class GUI
	{
		public static int depth;
		/// <summary>The labels drawn in the last frame.</summary>
		public static readonly List<string> labels = new List<string> ();
		public static void Label (Rect position, string text) { labels.Add (text); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogException (Exception exception) { Console.WriteLine (exception.GetType ().Name + ": " + exception.Message); }
	}

	public static class Application
	{
		public static void OpenURL (string url) { Console.WriteLine ("OpenURL " + url); }
	}

	public static class QualitySettings
	{
		static int level;
		public static void SetQualityLevel (int index) { level = index; }
		public static int GetQualityLevel () { return level; }
	}

	/// <summary>Kept in a file of tab-separated lines: kind (i or s), key, value.</summary>
	public static class PlayerPrefs
	{
		static string file = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "RacingGame", "playerprefs.txt");
		static Dictionary<string, object> store;

		/// <summary>The file the store is read from and saved to; setting it reads the store anew.</summary>
		public static string path
		{
			get { return file; }
			set { file = value; store = null; }
		}

		static Dictionary<string, object> Store
		{
			get
			{
				if (store != null) return store;
				store = new Dictionary<string, object> ();
				if (File.Exists (file))
					foreach (string[] p in File.ReadAllLines (file).Select (l => l.Split ('\t', 3)).Where (p => p.Length == 3))
						store[p[1]] = p[0] == "i" ? int.Parse (p[2]) : p[2];
				return store;
			}
		}

		public static int GetInt (string key) { return Store.TryGetValue (key, out object v) && v is int i ? i : 0; }
		public static string GetString (string key) { return Store.TryGetValue (key, out object v) && v is string s ? s : ""; }
		public static void SetInt (string key, int value) { Store[key] = value; }
		public static void SetString (string key, string value) { Store[key] = value; }
		public static bool HasKey (string key) { return Store.ContainsKey (key); }
		public static void DeleteAll () { Store.Clear (); }

		public static IEnumerable<string> Lines ()
		{
			return Store.OrderBy (e => e.Key, StringComparer.Ordinal).Select (e => (e.Value is int ? "i\t" : "s\t") + e.Key + "\t" + e.Value);
		}

		public static void Save ()
		{
			Directory.CreateDirectory (Path.GetDirectoryName (Path.GetFullPath (file)));
			File.WriteAllLines (file, Lines ());
		}
	}
}
