// Stand-in for the Unity engine's player loop, coroutines, scene loading and resources: plain C#, not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// What the Unity player does around the scripts: the start registers scenes and prefabs here
	/// and runs the frames.
	/// </summary>
	public static class Engine
	{
		/// <summary>Seconds that an asynchronous scene load takes, in real time.</summary>
		public const float AsyncLoadSeconds = 0.6f;

		/// <summary>The scene that was loaded last, and how many loads there have been.</summary>
		public static string scene { get; private set; }
		public static int loads { get; private set; }

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static readonly List<(GameObject g, double at)> doomed = new List<(GameObject, double)> ();
		static bool loading;
		static int frame;
		static double now, real, fixedDue, loadAt;
		static string nextScene;
		static AsyncOperation nextOp;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator it;
			public double until;
			public int frame;
		}

		public static void AddScene (string name, Action build) { scenes[name] = build; }

		/// <summary>The objects of the scene that have no parent, in the order they were made.</summary>
		public static GameObject[] Roots () { return objects.Where (g => g.transform.parent == null).ToArray (); }

		/// <summary>
		/// Builds an object that stays out of every scene, as a prefab or asset does; with a resource
		/// name, Resources.Load finds it.
		/// </summary>
		public static GameObject Asset (Func<GameObject> build, string resource = null)
		{
			bool was = loading;
			loading = true;
			GameObject g = build ();
			loading = was;
			Unlist (g, false);
			if (resource != null) prefabs[resource] = g;
			return g;
		}

		/// <summary>Forgets every object, scene, prefab and coroutine, and sets time back to running.</summary>
		public static void Reset ()
		{
			objects.Clear ();
			prefabs.Clear ();
			scenes.Clear ();
			routines.Clear ();
			doomed.Clear ();
			nextScene = null;
			Time.timeScale = 1f;
		}

		/// <summary>Destroys the objects of the old scene, except those kept across loads, builds the new one and wakes it.</summary>
		public static void Load (string name)
		{
			nextScene = null;
			foreach (GameObject g in objects.ToArray ()) if (g.transform.parent == null && !g.kept) Unlist (g);
			Prune ();
			loading = true;
			scenes[name] ();
			loading = false;
			scene = name;
			loads++;
			foreach (GameObject g in objects.ToArray ()) if (g.transform.parent == null) Wake (g);
			if (nextOp != null) nextOp.isDone = true;
			nextOp = null;
		}

		/// <summary>
		/// One frame of the given length: Start for new scripts, FixedUpdate for each 0.02 s of scaled
		/// time, Update, coroutines, OnGUI, then destroys and a pending scene load.
		/// </summary>
		public static void Frame (float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			now += Time.deltaTime;
			real += seconds;
			Send (null);
			for (; fixedDue + 0.02 <= now + 1e-6; fixedDue += 0.02) Send ("FixedUpdate");
			Send ("Update");
			foreach (Routine r in routines.ToArray ())
				if (routines.Contains (r) && r.frame < frame && r.until <= now + 1e-5) Step (r);
			GUI.labels.Clear ();
			Send ("OnGUI");
			foreach (var d in doomed.ToArray ())
				if (d.at <= now + 1e-5)
				{
					doomed.Remove (d);
					d.g.transform.parent = null;
					Unlist (d.g);
				}
			Prune ();
			Input.keysUp.Clear ();
			Input.axes.Clear ();
			if (nextScene != null && loadAt <= real + 1e-6) Load (nextScene);
		}

		internal static AsyncOperation Request (string name, float seconds)
		{
			if (!scenes.ContainsKey (name))
			{
				Debug.Log ("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return null;
			}
			nextScene = name;
			loadAt = real + seconds;
			return nextOp = new AsyncOperation ();
		}

		static void Send (string message)
		{
			foreach (GameObject g in objects.ToArray ())
				foreach (Component c in g.components.ToArray ())
					if (c is MonoBehaviour b && b.awoken && b.enabled && !g.destroyed && g.activeInHierarchy)
					{
						if (!b.started)
						{
							b.started = true;
							if (Call (b, "Start") is IEnumerator e) Run (b, e);
						}
						if (message != null) Call (b, message);
					}
		}

		/// <summary>Runs Awake once for each script of an object that is active in the hierarchy, and of its children.</summary>
		internal static void Wake (GameObject g)
		{
			if (loading || g.destroyed || !g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray ())
				if (c is MonoBehaviour b && !b.awoken)
				{
					b.awoken = true;
					Call (b, "Awake");
				}
			foreach (Transform t in g.transform.children.ToArray ()) Wake (t.gameObject);
		}

		internal static void Doom (GameObject g, float seconds) { doomed.Add ((g, now + seconds)); }

		/// <summary>Takes the object and its children out of the scene, destroyed unless it becomes an asset.</summary>
		static void Unlist (GameObject g, bool destroy = true)
		{
			g.destroyed = destroy;
			objects.Remove (g);
			foreach (Transform t in g.transform.children) Unlist (t.gameObject, destroy);
		}

		/// <summary>Stops the coroutines of scripts whose object was deactivated or destroyed.</summary>
		internal static void Prune () { routines.RemoveAll (r => r.owner.gameObject.destroyed || !r.owner.gameObject.activeInHierarchy); }

		internal static Coroutine Run (MonoBehaviour owner, IEnumerator it)
		{
			if (it == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.Log ("Coroutine couldn't be started because the game object '" + owner.gameObject.name + "' is inactive!");
				return null;
			}
			Routine r = new Routine { owner = owner, it = it };
			routines.Add (r);
			Step (r);
			return new Coroutine ();
		}

		static void Step (Routine r)
		{
			bool more;
			try { more = r.it.MoveNext (); }
			catch (Exception e) { Debug.LogException (e); more = false; }
			if (!more) { routines.Remove (r); return; }
			r.frame = frame;
			r.until = r.it.Current is WaitForSeconds w ? now + w.seconds : now;
		}

		internal static bool Has (MonoBehaviour b, string name) { return Method (b, name) != null; }

		static MethodInfo Method (MonoBehaviour b, string name)
		{
			var key = (b.GetType (), name);
			if (!methods.TryGetValue (key, out MethodInfo m))
				methods[key] = m = b.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m;
		}

		/// <summary>Calls a script's method by name, as the engine calls its messages; a given argument is converted to the parameter's type.</summary>
		internal static object Call (MonoBehaviour b, string name, object arg = null)
		{
			MethodInfo m = Method (b, name);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters ();
			try
			{
				if (ps.Length == 0) return m.Invoke (b, null);
				Type type = ps[0].ParameterType;
				return m.Invoke (b, new[] { arg == null || type.IsInstanceOfType (arg) ? arg : Convert.ChangeType (arg, type, CultureInfo.InvariantCulture) });
			}
			catch (TargetInvocationException e) { Debug.LogException (e.InnerException); }
			catch (Exception e) when (e is FormatException || e is InvalidCastException || e is ArgumentException) { Debug.LogException (e); }
			return null;
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		/// <summary>The frame's length in scaled time: 0 while time stands still.</summary>
		public static float deltaTime;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		public bool isDone;
	}

	public static class Resources
	{
		public static Object Load (string path) { return Engine.prefabs.TryGetValue (path, out GameObject g) ? g : null; }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The scene is swapped at the end of the frame.</summary>
		public static void LoadScene (string sceneName) { Engine.Request (sceneName, 0f); }

		public static AsyncOperation LoadSceneAsync (string sceneName) { return Engine.Request (sceneName, Engine.AsyncLoadSeconds); }
	}
}
