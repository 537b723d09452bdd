// Stand-in for the Unity engine (UnityEngine): objects, components, scripts and transforms, with only the
// members the game's scripts and the host call. A plain replacement that lets the scripts run as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }
		public static bool operator == (Object a, Object b) { return a ? ReferenceEquals (a, b) : !b; }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override string ToString () { return name; }

		public static GameObject Instantiate (GameObject original) { return Engine.copy (original); }
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			GameObject clone = Engine.copy (original);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		/// <summary>
		/// Takes effect during the call, while Unity's Destroy waits until after the current Update
		/// loop.
		/// </summary>
		public static void Destroy (Object o) {
			if (o is GameObject g) {
				Engine.remove (g);
				g.transform.parent?.children.Remove (g.transform);
			} else if (o is Component c) {
				c.gameObject.components.Remove (c);
				c.destroyed = true;
			}
		}

		public static void DontDestroyOnLoad (Object o) { ((GameObject) o).kept = true; }

		public static T FindObjectOfType<T> () where T : Object {
			return Engine.active<T> ().FirstOrDefault ();
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept, inScene;
		public bool activeSelf { get; internal set; } = true;
		public string tag { get; set; } = "Untagged";
		public Transform transform { get; }

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			Engine.add (this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		bool live { get { return inScene && !Engine.building && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) {
			if (activeSelf == value) return;
			if (!value && live) Engine.activate (this, false);
			activeSelf = value;
			if (value && live) Engine.activate (this, true);
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T { gameObject = this };
			components.Add (component);
			if (component is MonoBehaviour script && live && activeSelf) Engine.wake (script);
			return component;
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public Component GetComponent (Type type) { return components.FirstOrDefault (type.IsInstanceOfType); }
		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }
		public T GetComponentInChildren<T> () { return transform.GetComponentInChildren<T> (); }

		public void SendMessage (string methodName, object value = null) {
			foreach (MonoBehaviour script in GetComponents<MonoBehaviour> ()) Engine.call (script, methodName, value);
		}

		public static GameObject Find (string name) { return Engine.objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy); }
		public static GameObject FindWithTag (string tag) { return Engine.objects.FirstOrDefault (g => g.tag == tag && g.activeInHierarchy); }
		public static GameObject FindGameObjectWithTag (string tag) { return FindWithTag (tag); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T GetComponentInChildren<T> () {
			T found = GetComponent<T> ();
			// Searches inactive children too, while Unity's GetComponentInChildren without
			// arguments returns components only on active objects.
			foreach (Transform child in transform.children) if (found == null) found = child.GetComponentInChildren<T> ();
			return found;
		}
		internal Component copy () { return (Component) MemberwiseClone (); }
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void Invoke (string methodName, float time) { Engine.invoke (this, methodName, time); }
		public void StartCoroutine (IEnumerator routine) { Engine.advance (this, routine); }
		public static void print (object message) { Debug.Log (message); }
	}

	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform> ();
		public Transform parent { get; private set; }
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }

		/// <summary>Keeps the local position, rotation and scale, as a scene file's child does.</summary>
		public void SetParent (Transform newParent) {
			// Unity's one-argument SetParent differs: it keeps the world position, rotation and
			// scale by changing the local values.
			parent?.children.Remove (this);
			parent = newParent;
			newParent?.children.Add (this);
		}

		public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale (parent.lossyScale, localScale); } }

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale (parent.lossyScale, localPosition); }
			set {
				if (parent == null) { localPosition = value; return; }
				Vector3 local = Quaternion.Inverse (parent.rotation) * (value - parent.position), scale = parent.lossyScale;
				localPosition = new Vector3 (local.x / scale.x, local.y / scale.y, local.z / scale.z);
			}
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
	}
}
