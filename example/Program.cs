using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// The host: does Unity's part for the game's scripts. It loads scene 0, runs frames, and takes the player's
/// taps and the physics events as typed commands, one a line (see README.md), running a frame after each.
/// </summary>
public static class Host {
	static readonly Type[] types = typeof (GamePlayManager).Assembly.GetTypes ().Concat (typeof (Engine).Assembly.GetTypes ()).ToArray ();

	public static void Main () {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		start ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null && line.Trim () != "quit") run (line);
	}

	public static void start () {
		if (Engine.scenes.Count == 0) Scenes.register ();
		Engine.load (0);
		Engine.frame ();
	}

	public static void run (string line) {
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		try {
			command (words, line);
		} catch (Exception e) {
			Console.WriteLine ("Cannot run \"" + line.Trim () + "\": " + e.Message);
		}
		Engine.frame ();
	}

	static void command (string[] words, string line) {
		switch (words[0]) {
		case "set":
			set (find (words[1]), string.Join (" ", words.Skip (2)));
			break;
		case "wait":
			for (float waited = 0; waited < float.Parse (words[1]); waited += Engine.step) Engine.frame ();
			break;
		case "move":
			find (words[1]).transform.position = new Vector3 (float.Parse (words[2]), float.Parse (words[3]), float.Parse (words[4]));
			break;
		case "hit":
			find (words[1]).SendMessage ("OnCollisionEnter", new Collision { collider = collider (words[2]), relativeVelocity = Vector3.forward * float.Parse (words[3]) });
			break;
		case "enter":
			find (words[1]).SendMessage ("OnTriggerEnter", collider (words[2]));
			break;
		case "skip":
			Advertisement.nextResult = ShowResult.Skipped;
			break;
		case "show":
			if (words.Length == 1) {
				foreach (Text text in Engine.active<Text> ()) Console.WriteLine (text.name + ": " + text.text);
			} else {
				show (find (words[1]));
			}
			break;
		default:
			tap (words);
			break;
		}
	}

	/// <summary>An object by its name, else by its tag.</summary>
	public static GameObject find (string name) {
		return Engine.objects.FirstOrDefault (g => g.name == name) ?? Engine.objects.FirstOrDefault (g => g.tag == name) ?? throw new ArgumentException ("no object " + name);
	}

	static Collider collider (string name) { return find (name).GetComponent<Collider> () ?? throw new ArgumentException (name + " has no collider"); }

	/// <summary>Types into a Text, or drags a Slider or a Scrollbar.</summary>
	static void set (GameObject g, string value) {
		if (g.GetComponent<Text> () is Text text) text.text = value;
		else if (g.GetComponent<Slider> () is Slider slider) slider.value = float.Parse (value);
		else if (g.GetComponent<Scrollbar> () is Scrollbar scrollbar) scrollbar.value = float.Parse (value);
		else throw new ArgumentException (g.name + " takes no value");
	}

	/// <summary>A tap on a control bound to Type.method: calls it on the first active component of that type.</summary>
	static void tap (string[] words) {
		string[] parts = words[0].Split ('.');
		Type type = types.FirstOrDefault (t => parts.Length == 2 && t.Name == parts[0]) ?? throw new ArgumentException ("unknown command " + words[0]);
		Component target = Engine.objects.Where (g => g.activeInHierarchy).Select (g => g.GetComponent (type)).FirstOrDefault (c => c != null)
			?? throw new ArgumentException ("no active " + type.Name);
		MethodInfo method = type.GetMethods ().FirstOrDefault (m => m.Name == parts[1] && m.GetParameters ().Length == words.Length - 1)
			?? throw new ArgumentException (type.Name + " has no method " + parts[1] + " taking " + (words.Length - 1) + " arguments");
		object[] args = method.GetParameters ().Select ((p, i) => argument (words[i + 1], p.ParameterType)).ToArray ();
		try {
			method.Invoke (target, args);
		} catch (TargetInvocationException e) {
			Debug.LogError (e.InnerException.GetType ().Name + ": " + e.InnerException.Message);
		}
	}

	static object argument (string word, Type type) {
		if (type == typeof (int)) return int.Parse (word);
		if (type == typeof (float)) return float.Parse (word);
		if (type == typeof (bool)) return bool.Parse (word);
		if (type == typeof (string)) return word;
		GameObject g = find (word);
		return type == typeof (GameObject) ? g : g.GetComponent (type) ?? throw new ArgumentException (word + " has no " + type.Name);
	}

	/// <summary>Prints an object: active or not, position, rotation, and its components' public fields and properties.</summary>
	static void show (GameObject g) {
		Console.WriteLine (g.name + (g.activeInHierarchy ? " (active)" : " (inactive)") + " position " + g.transform.position + " rotation " + g.transform.rotation.eulerAngles);
		foreach (Component c in g.GetComponents<Component> ().Where (c => !(c is Transform))) {
			var fields = c.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Select (f => f.Name + " = " + text (f.GetValue (c)));
			var properties = c.GetType ().GetProperties ().Where (p => p.DeclaringType != typeof (Component) && p.DeclaringType != typeof (UnityEngine.Object))
				.Select (p => p.Name + " = " + text (p.GetValue (c)));
			Console.WriteLine ("  " + c.GetType ().Name + ": " + string.Join (", ", fields.Concat (properties)));
		}
	}

	static string text (object value) {
		if (value is Array array) return "[" + string.Join (", ", array.Cast<object> ().Select (text)) + "]";
		return value == null ? "null" : value.ToString ();
	}
}
