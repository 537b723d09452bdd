// Stand-in for the rest of the Unity engine the game's scripts call (UnityEngine): saved values, the few
// physics types (the host delivers collisions and triggers), rendering and sound as plain values, the
// application, the console and the inspector's attributes. Art is blank named placeholders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>Saved values, kept in memory for the run.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		static T get<T> (string key, T defaultValue) { return values.TryGetValue (key, out object value) && value is T saved ? saved : defaultValue; }
		public static int GetInt (string key, int defaultValue = 0) { return get (key, defaultValue); }
		public static float GetFloat (string key, float defaultValue = 0) { return get (key, defaultValue); }
		public static string GetString (string key, string defaultValue = "") { return get (key, defaultValue); }
		public static void SetInt (string key, int value) { values[key] = value; }
		public static void SetFloat (string key, float value) { values[key] = value; }
		public static void SetString (string key, string value) { values[key] = value; }
		public static void DeleteAll () { values.Clear (); }
	}

	public class Rigidbody : Component {
		public float mass = 1;
		public Vector3 velocity;
		/// <summary>
		/// Adds force / mass to the velocity at once, like Unity's impulse mode. Unity's
		/// one-argument AddForce applies a continuous force, scaled by the physics step at the next
		/// simulation step.
		/// </summary>
		public void AddForce (Vector3 force) { velocity = velocity + force / mass; }
	}

	/// <summary>A unit box scaled by its object's transform.</summary>
	public class Collider : Component {}

	public class Collision {
		public Vector3 relativeVelocity;
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit {
		public float distance;
		public Collider collider;
	}

	public static class Physics {
		/// <summary>The nearest active collider's box along the ray.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit { distance = float.MaxValue };
			Vector3 dir = direction / direction.magnitude;
			foreach (Collider box in Engine.active<Collider> ()) {
				Quaternion inverse = Quaternion.Inverse (box.transform.rotation);
				Vector3 o = inverse * (origin - box.transform.position), d = inverse * dir, size = box.transform.lossyScale;
				float[] from = { o.x, o.y, o.z }, along = { d.x, d.y, d.z }, half = { size.x / 2, size.y / 2, size.z / 2 };
				float near = 0, far = float.MaxValue;
				for (int i = 0; i < 3; i++) {
					if (Math.Abs (along[i]) < 1e-9f) {
						if (Math.Abs (from[i]) > half[i]) far = -1;
						continue;
					}
					float t1 = (-half[i] - from[i]) / along[i], t2 = (half[i] - from[i]) / along[i];
					near = Math.Max (near, Math.Min (t1, t2));
					far = Math.Min (far, Math.Max (t1, t2));
				}
				// A ray starting inside a box gets near 0 and counts as a hit here, while Unity's
				// Raycast skips colliders that contain the origin.
				if (near <= far && near < hitInfo.distance) hitInfo = new RaycastHit { distance = near, collider = box };
			}
			return hitInfo.collider != null;
		}
	}

	public class Camera : Behaviour {}

	public class Material : Object {
		public Color color = Color.white;
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2> ();
		public void SetTextureOffset (string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public override string ToString () { return name + " " + color + string.Concat (offsets.Select (o => " " + o.Key + " offset " + o.Value)); }
	}

	public class Renderer : Component {
		public Material material = new Material ();
	}

	public class Texture2D : Object {}

	public class Sprite : Object {}

	public class AudioSource : Behaviour {
		public float volume = 1;
		public bool isPlaying;
		public void Play () { isPlaying = true; }
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class ParticleSystem : Component {
		public float playbackSpeed = 1;
		public bool isPlaying;
		public void Play () { isPlaying = true; }
	}

	public static class Application {
		public static bool isEditor { get { return false; } }
		/// <summary>
		/// Prints the URL instead of opening it, and the menu tests read that line back.
		/// </summary>
		public static void OpenURL (string url) { Console.WriteLine ("Opening " + url); }
		public static void Quit () { Engine.quit = true; }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
	}

	public class HeaderAttribute : Attribute { public HeaderAttribute (string header) {} }
	public class SpaceAttribute : Attribute { public SpaceAttribute (float height) {} }
	public class HideInInspector : Attribute {}
	public class SerializeField : Attribute {}
}
