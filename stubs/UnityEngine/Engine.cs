// A stand-in for the Unity engine, not the engine itself: the scene list, the frame loop and
// the mouse events, driven by the program that plays the engine's part.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {

		internal static List<GameObject> objects = new List<GameObject> ();
		static List<Object> destroyed = new List<Object> ();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo> ();
		static bool inFrame;
		static string nextLevel;

		// Empties the world, as a new start of the program
		public static void Reset () {
			foreach (GameObject obj in objects.ToArray ())
				Remove (obj);
			destroyed.Clear ();
			scenes.Clear ();
			nextLevel = null;
		}

		public static void Scene (string name, Action build) {
			scenes [name] = build;
		}

		// A GameObject outside the scene, as a prefab asset is
		public static GameObject Prefab (string name) {
			GameObject obj = new GameObject (name);
			objects.Remove (obj);
			obj.inScene = false;
			return obj;
		}

		// The active objects of the scene
		public static IEnumerable<GameObject> Objects () {
			return objects.Where (obj => obj.activeInHierarchy).ToArray ();
		}

		public static void Frame (float deltaTime) {
			inFrame = true;
			Time.deltaTime = deltaTime;
			Component[] live = Live ();
			foreach (Component component in live) {
				if (!component.started && Alive (component)) {
					component.started = true;
					Send (component, "Start");
				}
			}
			foreach (Component component in live) {
				if (Alive (component))
					Send (component, "Update");
			}
			foreach (Component component in live) {
				if (component is Animator animator && Alive (animator))
					animator.Advance (deltaTime * animator.speed);
			}
			EndFrame ();
		}

		/// <summary>
		/// Each mouse event gives one OnGUI call to each started, live behaviour, with
		/// Event.current set only during those calls. Unity also calls OnGUI every frame for layout
		/// and repaint events, which this stub never sends.
		/// </summary>
		public static void Mouse (EventType type, Vector3 position) {
			inFrame = true;
			Input.mousePosition = position;
			Event.current = new Event (type);
			foreach (Component component in Live ()) {
				if (component.started && Alive (component))
					Send (component, "OnGUI");
			}
			Event.current = null;
			EndFrame ();
		}

		/// <summary>
		/// Only public or non-public instance methods with no parameters are found and invoked, and
		/// the lookup is cached per type and message. A message whose method takes parameters is
		/// silently skipped.
		/// </summary>
		internal static void Send (Component component, string message) {
			if (!(component is MonoBehaviour))
				return;
			(Type, string) key = (component.GetType (), message);
			if (!messages.TryGetValue (key, out MethodInfo method)) {
				method = key.Item1.GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				messages [key] = method;
			}
			if (method != null)
				method.Invoke (component, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		static Component[] Live () {
			return Objects ().SelectMany (obj => obj.components).ToArray ();
		}

		static bool Alive (Component component) {
			return !component.destroyed && component.gameObject.inScene && component.gameObject.activeInHierarchy;
		}

		internal static void Destroy (Object obj) {
			destroyed.Add (obj);
		}

		internal static void LoadLevel (string name) {
			if (inFrame) {
				nextLevel = name;
				return;
			}
			foreach (GameObject obj in objects.ToArray ()) {
				if (!Root (obj).kept)
					Remove (obj);
			}
			Application.loadedLevelName = name;
			scenes [name] ();
		}

		static void EndFrame () {
			foreach (Object obj in destroyed)
				Remove (obj);
			destroyed.Clear ();
			inFrame = false;
			if (nextLevel != null) {
				string name = nextLevel;
				nextLevel = null;
				LoadLevel (name);
			}
		}

		static GameObject Root (GameObject obj) {
			return obj.transform.parent == null ? obj : Root (obj.transform.parent.gameObject);
		}

		static void Remove (Object obj) {
			if (obj.destroyed)
				return;
			obj.destroyed = true;
			if (obj is Component component) {
				component.gameObject.components.Remove (component);
				return;
			}
			GameObject gameObject = (GameObject)obj;
			foreach (Transform child in gameObject.transform.children.ToArray ())
				Remove (child.gameObject);
			foreach (Component part in gameObject.components)
				part.destroyed = true;
			gameObject.transform.destroyed = true;
			gameObject.transform.parent = null;
			gameObject.inScene = false;
			objects.Remove (gameObject);
		}
	}
}
