// Stand-in for the Unity engine, not the engine itself: objects, components, behaviours, coroutines,
// the transform hierarchy, Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		static bool Alive (Object o) {
			return !ReferenceEquals (o, null) && !o.destroyed;
		}

		public static implicit operator bool (Object o) {
			return Alive (o);
		}

		public static bool operator == (Object a, Object b) {
			if (!Alive (a) || !Alive (b)) {
				return !Alive (a) && !Alive (b);
			}
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals (object other) {
			return other is Object o ? this == o : other == null && !Alive (this);
		}

		public override int GetHashCode () {
			return base.GetHashCode ();
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy (Object o) {
			if (Alive (o)) {
				Engine.destroyQueue.Add (o);
			}
		}

		public static void DontDestroyOnLoad (Object o) {
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			if (go) {
				go.keep = true;
			}
		}

		/// <summary>
		/// Copies the object, its children and components; references inside the copied tree point
		/// at the copies. The copy is an active root named after the original with "(Clone)".
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object> ();
			GameObject copy = Copy (source, copies);
			foreach (Component c in copies.Values.OfType<MonoBehaviour> ()) {
				for (Type t = c.GetType (); t.Assembly != typeof (Object).Assembly; t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (f.GetValue (c) is Object o && copies.TryGetValue (o, out Object mapped)) {
							f.SetValue (c, mapped);
						}
					}
				}
			}
			copy.name = source.name + "(Clone)";
			copy.active = true;
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			return original is GameObject ? copy : copies [original];
		}

		static GameObject Copy (GameObject source, Dictionary<Object, Object> copies) {
			GameObject copy = new GameObject (source.name, null);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.active = source.active;
			copies [source] = copy;
			foreach (Component c in source.components) {
				Component twin = c.CopyTo (copy);
				copies [c] = twin;
				copy.components.Add (twin);
			}
			copy.transform = copy.GetComponent<Transform> ();
			foreach (Transform child in source.transform.children) {
				Transform twin = Copy (child.gameObject, copies).transform;
				twin.parentT = copy.transform;
				copy.transform.children.Add (twin);
			}
			return copy;
		}

		public static Object[] FindObjectsOfType (Type type) {
			IEnumerable<GameObject> live = Engine.objects.Where (go => go.activeInHierarchy);
			IEnumerable<Object> found = type == typeof (GameObject) ? live : live.SelectMany (go => go.components).Where (type.IsInstanceOfType);
			Object[] result = (Object[])Array.CreateInstance (type, found.Count ());
			found.ToArray ().CopyTo (result, 0);
			return result;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		internal bool active = true, keep;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; internal set; }
		public GameObject gameObject => this;

		public GameObject (string name) : this (name, null) {
			transform = AddComponent<Transform> ();
		}

		internal GameObject (string name, object noTransform) {
			this.name = name;
			Engine.objects.Add (this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Deactivating ends the coroutines of this object and of its children.
		/// </summary>
		public void SetActive (bool value) {
			active = value;
			if (!value) {
				foreach (Component c in GetComponentsInChildren<MonoBehaviour> (true)) {
					Engine.StopAll (c);
				}
			}
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () {
			return components.OfType<T> ().ToArray ();
		}

		internal IEnumerable<T> GetComponentsInChildren<T> (bool inactive) {
			if (!inactive && !activeInHierarchy) {
				return Enumerable.Empty<T> ();
			}
			return components.OfType<T> ().Concat (transform.children.SelectMany (child => child.gameObject.GetComponentsInChildren<T> (inactive)));
		}

		/// <summary>
		/// Looks at this object first, then its children; inactive objects are passed over.
		/// </summary>
		public T GetComponentInChildren<T> () {
			return GetComponentsInChildren<T> (false).FirstOrDefault ();
		}

		public T GetComponentInParent<T> () {
			T found = GetComponent<T> ();
			return found != null || transform.parent == null ? found : transform.parent.gameObject.GetComponentInParent<T> ();
		}

		/// <summary>
		/// Calls the named method on every behaviour of this object; one returning IEnumerator runs
		/// as a coroutine of that behaviour.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour> ()) {
				if (Engine.Call (b, methodName, value) is IEnumerator routine) {
					b.StartCoroutine (routine, methodName);
				}
			}
		}

		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault (go => go.activeInHierarchy && go.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return FindGameObjectsWithTag (tag).FirstOrDefault ();
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.objects.Where (go => go.activeInHierarchy && go.tag == tag).ToArray ();
		}
	}

	public class Component : Object {
		internal bool awoken;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public override string name {
			get => gameObject.name;
			set => gameObject.name = value;
		}

		public string tag {
			get => gameObject.tag;
			set => gameObject.tag = value;
		}

		internal virtual Component CopyTo (GameObject go) {
			Component copy = (Component)MemberwiseClone ();
			copy.gameObject = go;
			copy.awoken = false;
			return copy;
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		public T[] GetComponents<T> () {
			return gameObject.GetComponents<T> ();
		}

		public T GetComponentInChildren<T> () {
			return gameObject.GetComponentInChildren<T> ();
		}

		public T GetComponentInChildren<T> (bool includeInactive) {
			return gameObject.GetComponentsInChildren<T> (includeInactive).FirstOrDefault ();
		}

		public T GetComponentInParent<T> () {
			return gameObject.GetComponentInParent<T> ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		internal override Component CopyTo (GameObject go) {
			MonoBehaviour copy = (MonoBehaviour)base.CopyTo (go);
			copy.started = false;
			return copy;
		}

		/// <summary>
		/// Calls the named IEnumerator method and runs it up to its first yield at once.
		/// </summary>
		public Coroutine StartCoroutine (string methodName) {
			return StartCoroutine ((IEnumerator)Engine.Method (GetType (), methodName).Invoke (this, null), methodName);
		}

		internal Coroutine StartCoroutine (IEnumerator routine, string methodName) {
			Coroutine co = new Coroutine { owner = this, name = methodName, routine = routine };
			Engine.coroutines.Add (co);
			co.Step ();
			return co;
		}

		/// <summary>
		/// Ends every coroutine this behaviour started under that name; a running one goes on to
		/// its next yield.
		/// </summary>
		public void StopCoroutine (string methodName) {
			foreach (Coroutine co in Engine.coroutines) {
				if (co.owner == this && co.name == methodName) {
					co.done = true;
				}
			}
		}
	}

	public enum Space {
		World,
		Self
	}

	/// <summary>
	/// Position and rotation relative to the parent; scale is kept apart and not composed.
	/// </summary>
	public class Transform : Component {
		internal Transform parentT;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		internal override Component CopyTo (GameObject go) {
			Transform copy = (Transform)base.CopyTo (go);
			copy.parentT = null;
			copy.children = new List<Transform> ();
			return copy;
		}

		public Vector3 position {
			get => parentT == null ? localPosition : parentT.position + parentT.rotation * localPosition;
			set => localPosition = parentT == null ? value : Quaternion.Inverse (parentT.rotation) * (value - parentT.position);
		}

		public Quaternion rotation {
			get => parentT == null ? localRotation : parentT.rotation * localRotation;
			set => localRotation = parentT == null ? value : Quaternion.Inverse (parentT.rotation) * value;
		}

		public Vector3 right => rotation * new Vector3 (1, 0, 0);

		public Transform parent {
			get => parentT;
			set => SetParent (value);
		}

		/// <summary>
		/// Keeps the world position and rotation.
		/// </summary>
		public void SetParent (Transform newParent) {
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			parentT?.children.Remove (this);
			parentT = newParent;
			newParent?.children.Add (this);
			position = worldPosition;
			rotation = worldRotation;
		}

		public void Translate (Vector3 translation) {
			Translate (translation, Space.Self);
		}

		public void Translate (float x, float y, float z) {
			Translate (new Vector3 (x, y, z));
		}

		public void Translate (Vector3 translation, Space relativeTo) {
			position += relativeTo == Space.World ? translation : rotation * translation;
		}

		public void Rotate (float xAngle, float yAngle, float zAngle) {
			rotation = rotation * Quaternion.Euler (xAngle, yAngle, zAngle);
		}

		public void RotateAround (Vector3 point, Vector3 axis, float angle) {
			Quaternion turn = Quaternion.AngleAxis (angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
	}
}
