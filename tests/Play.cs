using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh, as the start does, on an empty PlayerPrefs store of its own,
/// and drives it with the start's typed commands.
/// </summary>
public abstract class Play
{
	protected Play ()
	{
		Engine.Reset ();
		PlayerPrefs.path = Path.Combine (Path.GetTempPath (), "racing-tests-" + Environment.ProcessId + ".txt");
		PlayerPrefs.DeleteAll ();
	}

	protected static void Launch () { Program.Boot (); }

	/// <summary>Quits, saving PlayerPrefs as the start does, and starts again from the saved file.</summary>
	protected static void Relaunch ()
	{
		PlayerPrefs.Save ();
		Engine.Reset ();
		PlayerPrefs.path = PlayerPrefs.path;
		Program.Boot ();
	}

	protected static void Do (params string[] commands) { foreach (string c in commands) Program.Command (c); }

	protected static bool Shown (string name) { return GameObject.Find (name) != null; }

	protected static T Get<T> (string name) { return GameObject.Find (name).GetComponent<T> (); }

	protected static string Text (string name) { return Get<Text> (name).text; }

	protected static RCC_CarControllerV3 Car (string name) { return Get<RCC_CarControllerV3> (name); }

	/// <summary>From the main menu through car and level selection to the race of a level, the countdown not yet started.</summary>
	protected static void Race (int level, int car = 0)
	{
		Do ("press MainMenu play");
		for (int i = 0; i < car; i++) Do ("press CarSelection next");
		Do ("press CarSelection Select", "press LevelSelection level " + level, "wait 0.6", "press LevelSelection next", "wait 0.7");
	}

	/// <summary>Closes the info box and waits out the countdown.</summary>
	protected static void Go () { Do ("press Finish Ok", "wait 5"); }

	protected static string Output (params string[] commands)
	{
		TextWriter old = Console.Out;
		StringWriter o = new StringWriter ();
		Console.SetOut (o);
		try { Do (commands); }
		finally { Console.SetOut (old); }
		return o.ToString ();
	}
}
