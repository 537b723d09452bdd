using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine and a fixed seed, then plays the game through the host's commands.
/// </summary>
public abstract class Game {
	protected readonly StringWriter printed = new StringWriter ();

	protected Game () {
		clean ();
		Console.SetOut (printed);
	}

	protected static void clean () {
		Engine.reset ();
		UnityEngine.Random.InitState (7);
		playerSetupControlls.NitroBoostAvailable = 0;
		RCCCarCameraConfig.isNitroActive = false;
	}

	protected static void run (params string[] commands) { foreach (string command in commands) Host.run (command); }

	protected static GameObject find (string name) { return Host.find (name); }
	protected static string text (string name) { return find (name).GetComponent<Text> ().text; }
	protected static T part<T> (string name) { return find (name).GetComponent<T> (); }
	protected static float z (string name) { return find (name).transform.position.z; }

	/// <summary>Starts on the menu, then a race on track 0 once its scripts have started.</summary>
	protected static void race () {
		Host.start ();
		run ("MainMenus.loadLevel 0", "wait 0");
	}
}
