// The start: plays Unity's part for the game's scripts. It builds the scenes, loads "Main Menu", runs the frames and takes typed commands for what the player does.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>The length of one frame: the game runs at 50 frames a second.</summary>
	public const float Step = 0.02f;

	const SendMessageOptions Quiet = SendMessageOptions.DontRequireReceiver;
	static int shownLoads;

	public static void Main ()
	{
		Boot ();
		string line;
		while ((line = Console.ReadLine ()) != null) Command (line);
		PlayerPrefs.Save ();
	}

	/// <summary>Registers the scenes, prefabs and music, loads "Main Menu" and runs its first frame.</summary>
	public static void Boot ()
	{
		Scenes.Register ();
		Engine.Load ("Main Menu");
		Frames (1);
	}

	/// <summary>Carries out one typed command; each one that acts is followed by one frame.</summary>
	public static void Command (string line)
	{
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		try
		{
			switch (w[0])
			{
				case "wait":
					Frames ((int)Math.Round (Number (w[1]) / Step));
					return;
				case "show":
					Show (w.Length > 1 ? Find (w[1]) : null);
					return;
				case "prefs":
					foreach (string p in PlayerPrefs.Lines ()) Console.WriteLine (p.Replace ('\t', ' '));
					return;
				case "press":
					Find (w[1]).SendMessage (w[2], w.Length > 3 ? string.Join (" ", w.Skip (3)) : null);
					break;
				case "type":
					(Find (w[1]).GetComponent<InputField> () ?? throw new ArgumentException (w[1] + " is no input field")).text = string.Join (" ", w.Skip (2));
					break;
				case "touch":
				case "hit":
					Contact (Find (w[1]), Find (w[2]), w[0] == "touch");
					break;
				case "move":
					Find (w[1]).transform.position = new Vector3 (Number (w[2]), Number (w[3]), Number (w[4]));
					break;
				case "mouse":
					Mouse (w[1], Find (w[2]), w.Length > 4 ? Number (w[3]) : 0f, w.Length > 4 ? Number (w[4]) : 0f);
					break;
				case "axis":
					Input.axes[string.Join (" ", w.Skip (1).SkipLast (1))] = Number (w[^1]);
					break;
				case "key":
					Input.keysUp.Add (Enum.Parse<KeyCode> (w[1], true));
					break;
				default:
					Console.WriteLine ("Unknown command '" + w[0] + "': use press, type, touch, hit, move, mouse, axis, key, wait, show or prefs");
					return;
			}
			Frames (1);
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
		{
			Console.WriteLine ("Cannot do '" + line.Trim () + "': " + (e is IndexOutOfRangeException ? "an argument is missing" : e.Message));
		}
	}

	/// <summary>Runs frames; a scene that has just been loaded gets one more, so that its scripts have started.</summary>
	static void Frames (int count)
	{
		for (int i = 0; i < count; i++) Engine.Frame (Step);
		if (Engine.loads == shownLoads) return;
		shownLoads = Engine.loads;
		Console.WriteLine ("Scene: " + Engine.scene);
		Engine.Frame (Step);
	}

	static float Number (string s) { return float.Parse (s, CultureInfo.InvariantCulture); }

	static GameObject Find (string name) { return GameObject.Find (name) ?? throw new ArgumentException ("no active object is named " + name); }

	/// <summary>A trigger or collision contact as the physics reports it: only between enabled colliders, to the scripts of both objects.</summary>
	static void Contact (GameObject a, GameObject b, bool trigger)
	{
		Collider ca = a.GetComponent<Collider> (), cb = b.GetComponent<Collider> ();
		if (ca == null || cb == null || !ca.enabled || !cb.enabled) throw new ArgumentException ("no contact: both need a collider that is on");
		if (trigger)
		{
			a.SendMessage ("OnTriggerEnter", cb, Quiet);
			b.SendMessage ("OnTriggerEnter", ca, Quiet);
		}
		else
		{
			a.SendMessage ("OnCollisionEnter", new Collision (b), Quiet);
			b.SendMessage ("OnCollisionEnter", new Collision (a), Quiet);
		}
	}

	/// <summary>A mouse press, a drag by (dx, dy) for one frame, or a release on an object.</summary>
	static void Mouse (string action, GameObject g, float dx, float dy)
	{
		string message = action == "down" ? "OnMouseDown" : action == "drag" ? "OnMouseDrag" : action == "up" ? "OnMouseUp" : throw new ArgumentException ("use mouse down, drag or up");
		Input.axes["Mouse X"] = dx;
		Input.axes["Mouse Y"] = dy;
		g.SendMessage (message, null, Quiet);
	}

	/// <summary>Prints the active objects, beneath one or all, with what a player sees of each, then the GUI labels.</summary>
	static void Show (GameObject root)
	{
		Console.WriteLine ("Scene " + Engine.scene + ", time scale " + Time.timeScale.ToString (CultureInfo.InvariantCulture));
		foreach (GameObject g in root != null ? new[] { root } : Engine.Roots ()) Print (g, "");
		if (root == null && GUI.labels.Count > 0) Console.WriteLine ("GUI: " + string.Join (" | ", GUI.labels));
	}

	static void Print (GameObject g, string indent)
	{
		if (!g.activeSelf) return;
		string s = indent + g.name + (g.tag == "Untagged" ? "" : " #" + g.tag);
		if (g.GetComponent<Text> () is Text t) s += " \"" + t.text + "\"";
		if (g.GetComponent<InputField> () is InputField f) s += " input \"" + f.text + "\"";
		if (g.GetComponent<Image> () is Image i) s += " fill " + i.fillAmount.ToString (CultureInfo.InvariantCulture);
		if (g.GetComponent<Button> () is Button b) s += b.interactable ? " [button]" : " [button, not interactable]";
		if (g.GetComponent<Canvas> () is Canvas c) s += c.enabled ? " [canvas]" : " [canvas off]";
		if (g.GetComponent<Collider> () is Collider k) s += (k.enabled ? " [collider]" : " [collider off]") + " at " + g.transform.position
			+ (g.transform.forward.z < 0.9999f ? " facing " + g.transform.forward : "");
		if (g.GetComponent<Camera> () is Camera cam) s += " fov " + cam.fieldOfView.ToString (CultureInfo.InvariantCulture);
		if (g.GetComponent<Animator> () is Animator a && a.trigger != null) s += " trigger " + a.trigger;
		if (g.GetComponent<AudioSource> () is AudioSource au && au.isPlaying) s += " playing, volume " + au.volume.ToString (CultureInfo.InvariantCulture);
		if (g.GetComponent<RCC_CarControllerV3> () is RCC_CarControllerV3 r)
			s += string.Format (CultureInfo.InvariantCulture, " control {0}, gears {1}, torque {2}, top speed {3}, rpm {4}{5}",
				r.canControl ? "on" : "off", r.totalGears, r.engineTorque, r.maxspeed, r.maxEngineRPM, r.useNOS ? ", nitro" : "");
		if (g.GetComponent<RCC_AICarController> () != null) s += " [AI driving]";
		if (g.GetComponent<RCC_Camera> () is RCC_Camera rc && rc.playerCar != null) s += " following " + rc.playerCar.gameObject.name;
		if (g.GetComponent<RCC_UIController> () is RCC_UIController ui && ui.pressing) s += " pressed";
		Console.WriteLine (s);
		for (int n = 0; n < g.transform.childCount; n++) Print (g.transform.GetChild (n).gameObject, indent + "  ");
	}
}
