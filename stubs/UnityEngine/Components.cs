// A stand-in for the Unity engine, not the engine itself: no picture and no sound. Renderers
// only hold their values, a sound that starts is written as a line, and the rest does what
// Dorrirex's scripts need of it.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	public class SpriteRenderer : Component {
		public Color color = Color.white;
		public Sprite sprite;
		public string sortingLayerName = "Default";
	}

	public class TextMesh : Component {
		public string text = "";
		public Color color = Color.white;
	}

	public class AudioSource : Component {

		public AudioClip clip;
		public float volume = 1;
		private bool playing;

		public bool isPlaying {
			get { return playing; }
		}

		/// <summary>
		/// isPlaying stays true until Stop here, unlike Unity, which clears it once the clip ends.
		/// </summary>
		public void Play () {
			playing = true;
			Sound (clip);
		}

		public void Stop () {
			playing = false;
		}

		public void PlayOneShot (AudioClip clip) {
			Sound (clip);
		}

		static void Sound (AudioClip clip) {
			Console.WriteLine ("sound: " + clip.name);
		}
	}

	// Plays no clip: it runs the clip's events, each (time, method name) once as its time passes
	public class Animator : Component {

		public float speed = 1;
		public (float time, string method)[] events = new (float, string)[0];
		private float time;
		private int next;

		internal void Advance (float step) {
			time += step;
			while (next < events.Length && events [next].time <= time) {
				string method = events [next++].method;
				foreach (MonoBehaviour script in GetComponents<MonoBehaviour> ())
					Engine.Send (script, method);
			}
		}
	}

	public class Camera : Component {

		public float orthographicSize = 5;
		public Rect rect = new Rect (0, 0, 1, 1);

		public static Camera main {
			get {
				GameObject obj = GameObject.FindWithTag ("MainCamera");
				return obj == null ? null : obj.GetComponent<Camera> ();
			}
		}

		// orthographic: the screen's centre is the camera's, its height 2 × orthographicSize
		public Vector3 ScreenToWorldPoint (Vector3 position) {
			// The camera's rect is ignored here, unlike Unity, which maps into its pixel rect.
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 at = transform.position;
			return new Vector3 (at.x + (position.x - Screen.width / 2f) * unit, at.y + (position.y - Screen.height / 2f) * unit, at.z + position.z);
		}
	}

	public abstract class Collider2D : Component {
		public abstract Bounds bounds { get; }
	}

	public class BoxCollider2D : Collider2D {

		public Vector2 size = new Vector2 (1, 1);

		public override Bounds bounds {
			get {
				Vector3 scale = transform.localScale;
				return new Bounds (transform.position, new Vector3 (size.x * scale.x / 2, size.y * scale.y / 2, 0));
			}
		}
	}

	public static class Physics2D {
		public static Collider2D[] OverlapPointAll (Vector2 point) {
			List<Collider2D> hits = new List<Collider2D> ();
			foreach (GameObject obj in Engine.Objects ()) {
				foreach (Collider2D collider in obj.GetComponents<Collider2D> ()) {
					Bounds box = collider.bounds;
					if (Math.Abs (point.x - box.center.x) <= box.extents.x && Math.Abs (point.y - box.center.y) <= box.extents.y)
						hits.Add (collider);
				}
			}
			return hits.ToArray ();
		}
	}

	public enum EventType {
		MouseDown,
		MouseUp,
		MouseDrag,
	}

	public class Event {

		public EventType type;

		internal Event (EventType type) {
			this.type = type;
		}

		public static Event current { get; internal set; }
	}

	public static class Input {
		public static Vector3 mousePosition { get; internal set; }
	}

	public static class Screen {

		/// <summary>
		/// The size is 0 until SetResolution is called, unlike Unity, which reports the window
		/// size. Fullscreen is ignored.
		/// </summary>
		public static int width { get; private set; }
		public static int height { get; private set; }

		public static void SetResolution (int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Application {

		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel (string name) {
			Engine.LoadLevel (name);
		}
	}
}
