// Stand-in for iTween, a free tweening library that no registry serves: a small working replacement for the
// calls the game's scripts make. A tween runs as a script on its target, in scaled time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeInOutQuart, easeOutQuad }
	public enum LoopType { none, loop }

	string kind, onupdate, oncomplete;
	GameObject onupdatetarget, oncompletetarget;
	object oncompleteparams;
	float time, elapsed;
	EaseType easetype;
	LoopType looptype;
	Vector3 from, to;

	public static Hashtable Hash (params object[] args) {
		var hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>Moves the target's world position to "x", "y" and "z", each optional.</summary>
	public static void MoveTo (GameObject target, Hashtable args) { tween (target, "move", args, target.transform.position); }

	/// <summary>Turns the target from its current Euler angles to "x", "y" and "z".</summary>
	public static void RotateTo (GameObject target, Hashtable args) { tween (target, "rotate", args, target.transform.rotation.eulerAngles); }

	/// <summary>Sends each value from "from" to "to" to "onupdate" on "onupdatetarget".</summary>
	public static void ValueTo (GameObject target, Hashtable args) {
		tween (target, "value", args, new Vector3 (Convert.ToSingle (args["from"]), 0, 0));
	}

	static void tween (GameObject target, string kind, Hashtable args, Vector3 from) {
		foreach (iTween running in target.GetComponents<iTween> ()) if (running.kind == kind) Destroy (running);
		iTween t = target.AddComponent<iTween> ();
		t.kind = kind;
		t.from = from;
		t.to = kind == "value" ? new Vector3 (Convert.ToSingle (args["to"]), 0, 0) : new Vector3 (value (args, "x", from.x), value (args, "y", from.y), value (args, "z", from.z));
		t.time = value (args, "time", 1);
		t.easetype = (EaseType) (args["easetype"] ?? EaseType.linear);
		t.looptype = (LoopType) (args["looptype"] ?? LoopType.none);
		t.onupdate = (string) args["onupdate"];
		t.onupdatetarget = (GameObject) args["onupdatetarget"] ?? target;
		t.oncomplete = (string) args["oncomplete"];
		t.oncompletetarget = (GameObject) args["oncompletetarget"] ?? target;
		t.oncompleteparams = args["oncompleteparams"];
	}

	static float value (Hashtable args, string key, float otherwise) { return args.ContainsKey (key) ? Convert.ToSingle (args[key]) : otherwise; }

	static float ease (EaseType type, float p) {
		switch (type) {
		case EaseType.easeInOutQuart: return p < 0.5f ? 8 * p * p * p * p : 1 - 8 * (1 - p) * (1 - p) * (1 - p) * (1 - p);
		case EaseType.easeOutQuad: return 1 - (1 - p) * (1 - p);
		default: return p;
		}
	}

	void Update () {
		elapsed += Time.deltaTime;
		float p = time > 0 ? Mathf.Clamp01 (elapsed / time) : 1;
		Vector3 now = from + (to - from) * ease (easetype, p);
		if (kind == "move") transform.position = now;
		else if (kind == "rotate") transform.rotation = Quaternion.Euler (now);
		else onupdatetarget.SendMessage (onupdate, now.x);
		if (p < 1) return;
		if (looptype == LoopType.loop) {
			elapsed = 0;
			return;
		}
		Destroy (this);
		if (oncomplete != null) oncompletetarget.SendMessage (oncomplete, oncompleteparams);
	}
}
