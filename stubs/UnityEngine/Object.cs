// Stand-in for the Unity engine's objects (Object, GameObject, Component, Transform, Behaviour, MonoBehaviour): plain C#, not Unity's code.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>As in Unity, a destroyed object tests false.</summary>
		public static implicit operator bool (Object o) { return o is not null && !o.destroyed; }

		public static T Instantiate<T> (T original) where T : Object
		{
			Transform t = (original as GameObject).transform;
			return Instantiate (original, t.position, t.rotation);
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject copy = (original as GameObject).Copy (null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake (copy);
			return copy as T;
		}

		/// <summary>Removes the object at the end of the frame, or t seconds of scaled time later.</summary>
		public static void Destroy (Object obj, float t = 0f)
		{
			if (obj is GameObject g) Engine.Doom (g, t);
		}

		public static void DontDestroyOnLoad (Object target) { (target as GameObject).kept = true; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept;
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			Engine.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>Switching on wakes scripts that never woke; switching off stops the coroutines beneath.</summary>
		public void SetActive (bool value)
		{
			active = value;
			if (value) Engine.Wake (this); else Engine.Prune ();
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components) if (c is T t) return t;
			return default (T);
		}

		/// <summary>Depth first over this object and its children, active objects only.</summary>
		public T GetComponentInChildren<T> ()
		{
			if (!activeInHierarchy) return default (T);
			T found = GetComponent<T> ();
			for (int i = 0; found == null && i < transform.childCount; i++) found = transform.GetChild (i).gameObject.GetComponentInChildren<T> ();
			return found;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			Engine.Wake (this);
			return c;
		}

		/// <summary>Calls the method on every script of this object, if the object is active.</summary>
		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour b && Engine.Has (b, methodName)) { received = true; Engine.Call (b, methodName, value); }
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.Log ("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>An active object by name, or by a path of names such as "Canvas/Next".</summary>
		public static GameObject Find (string name)
		{
			foreach (GameObject g in Engine.objects)
			{
				string path = g.Path ();
				if (g.activeInHierarchy && (path == name || path.EndsWith ("/" + name))) return g;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			foreach (GameObject g in Engine.objects) if (g.tag == tag && g.activeInHierarchy) return g;
			return null;
		}

		internal string Path () { return transform.parent == null ? name : transform.parent.gameObject.Path () + "/" + name; }

		internal GameObject Copy (Transform parent)
		{
			GameObject g = new GameObject (parent == null ? name + "(Clone)" : name) { tag = tag, active = active };
			g.transform.parent = parent;
			g.transform.localPosition = transform.localPosition;
			g.transform.localRotation = transform.localRotation;
			foreach (Component c in components)
			{
				if (c is Transform) continue;
				Component k = c.Clone ();
				k.gameObject = g;
				g.components.Add (k);
			}
			foreach (Transform child in transform.children) child.gameObject.Copy (g.transform);
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T GetComponentInChildren<T> () { return gameObject.GetComponentInChildren<T> (); }

		internal virtual Component Clone () { return (Component)MemberwiseClone (); }
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>Setting it keeps the world position and rotation, as in Unity.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }

		/// <summary>The old overload: turns by angle radians about a world axis through the position.</summary>
		public void RotateAround (Vector3 axis, float angle) { rotation = Quaternion.AngleAxis (angle * Mathf.Rad2Deg, axis) * rotation; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	/// <summary>Scripts: the engine calls Awake, Start, Update, FixedUpdate, OnGUI and the contact and mouse messages by name.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.Run (this, routine); }

		public Coroutine StartCoroutine (string methodName, object value = null) { return Engine.Run (this, Engine.Call (this, methodName, value) as IEnumerator); }

		internal override Component Clone ()
		{
			MonoBehaviour b = (MonoBehaviour)base.Clone ();
			b.awoken = b.started = false;
			return b;
		}
	}

	public class Coroutine
	{
	}
}
