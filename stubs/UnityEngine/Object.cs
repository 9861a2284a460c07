// A stand-in for the Unity engine, not the engine itself: objects, components and the
// transform hierarchy, with only the members that Dorrirex's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {

		public string name;
		internal bool destroyed;

		// Unity's null: a destroyed object equals null
		public static bool operator == (Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return (object)a == (object)b;
		}
		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}
		public override bool Equals (object other) {
			return this == other as Object;
		}
		public override int GetHashCode () {
			return base.GetHashCode ();
		}

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			// Only the root takes the given rotation here; children keep their original rotation
			// and are only shifted, unlike Unity, where they turn with the root.
			GameObject clone = CloneTree (original, position - original.transform.position, map);
			clone.name = original.name + "(Clone)";
			clone.transform.rotation = rotation;
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields (pair.Key, pair.Value, map);
			}
			return clone;
		}

		static GameObject CloneTree (GameObject original, Vector3 offset, Dictionary<Object, Object> map) {
			GameObject clone = new GameObject (original.name);
			clone.tag = original.tag;
			clone.active = original.active;
			clone.transform.position = original.transform.position + offset;
			clone.transform.rotation = original.transform.rotation;
			clone.transform.localScale = original.transform.localScale;
			map [original] = clone;
			map [original.transform] = clone.transform;
			foreach (Component component in original.components) {
				Component copy = (Component)Activator.CreateInstance (component.GetType ());
				copy.gameObject = clone;
				clone.components.Add (copy);
				map [component] = copy;
			}
			foreach (Transform child in original.transform.children)
				CloneTree (child.gameObject, offset, map).transform.parent = clone.transform;
			return clone;
		}

		// public and [SerializeField] fields, as Unity serializes them
		static void CopyFields (Object from, Object to, Dictionary<Object, Object> map) {
			for (Type type = from.GetType (); type != typeof(Component); type = type.BaseType) {
				// An array or list is shared between original and clone here, unlike Unity, which
				// gives the clone its own copy. Public fields marked NonSerialized are copied too.
				foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!field.IsPublic && field.GetCustomAttribute<SerializeField> () == null)
						continue;
					object value = field.GetValue (from);
					if (value is Object reference && map.TryGetValue (reference, out Object inside))
						value = inside;
					field.SetValue (to, value);
				}
			}
		}

		public static void Destroy (Object obj) {
			if (obj != null)
				Engine.Destroy (obj);
		}

		public static void DontDestroyOnLoad (Object target) {
			GameObject obj = target as GameObject ?? ((Component)target).gameObject;
			obj.kept = true;
		}

		public static T FindObjectOfType<T> () where T : Object {
			foreach (GameObject obj in Engine.Objects ()) {
				T found = obj.GetComponent<T> ();
				if (found != null)
					return found;
			}
			return null;
		}
	}

	public class GameObject : Object {

		public string tag = "Untagged";
		public Transform transform;
		internal bool active = true;
		internal bool inScene = true;
		internal bool kept;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			Engine.objects.Add (this);
		}

		public bool activeSelf {
			get { return active; }
		}

		internal bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			active = value;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () {
			return components.OfType<T> ().ToArray ();
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		/// <summary>
		/// An undefined tag gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag (string tag) {
			return Engine.Objects ().FirstOrDefault (obj => obj.tag == tag);
		}
	}

	public class Component : Object {

		internal bool started;

		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		public T[] GetComponents<T> () {
			return gameObject.GetComponents<T> ();
		}
	}

	public class MonoBehaviour : Component {
	}

	public class Transform : Component {

		// world position and rotation; a child keeps its own when its parent changes
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		internal List<Transform> children = new List<Transform> ();
		private Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if ((object)parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if ((object)value != null)
					value.children.Add (this);
			}
		}

		public Transform FindChild (string name) {
			return children.FirstOrDefault (child => child.gameObject.name == name);
		}

		public Vector3 TransformDirection (Vector3 direction) {
			return rotation * direction;
		}

		public void Rotate (float x, float y, float z) {
			rotation = rotation * Quaternion.Euler (x, y, z);
		}
	}
}
