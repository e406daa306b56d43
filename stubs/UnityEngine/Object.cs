// Stand-in for Unity's object model (UnityEngine): Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform. A destroyed object compares equal to null, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator == (Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return ReferenceEquals (this, o) || (o == null && destroyed); }
		public override int GetHashCode () { return base.GetHashCode (); }
		public override string ToString () { return name; }

		public static void Destroy (Object obj) { Destroy (obj, 0); }
		public static void Destroy (Object obj, float t) { if ((object)obj != null) Host.Destroy (obj, t); }

		public static void DontDestroyOnLoad (Object obj) {
			// Only a root object is kept, with its children.
			GameObject go = obj as GameObject ?? (obj as Component).gameObject;
			if (go.transform.parent == null) go.kept = true;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = Host.Clone (source, position, rotation);
			if (original is GameObject) return copy;
			return copy.components[source.components.IndexOf ((Component)original)];
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true;
		internal bool kept;
		/// <summary>
		/// Any string is accepted as a tag in this stub, unlike Unity, where setting a tag that is
		/// not defined in the project throws. FindWithTag and FindGameObjectsWithTag here give null
		/// or an empty array for such a tag, where Unity throws.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject (string name) {
			this.name = name;
			Transform t = new Transform ();
			t.gameObject = this;
			components.Add (t);
			Host.objects.Add (this);
		}
		public GameObject () : this ("New Game Object") { }

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			if (value == active) return;
			bool was = activeInHierarchy;
			active = value;
			if (value && activeInHierarchy) Host.Wake (Host.Hierarchy (this));
			if (!value && was) Host.Sleep (this);
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in components) {
				T t = c as T;
				if (t != null && !c.destroyed) return t;
			}
			return null;
		}

		public T[] GetComponents<T> () where T : Component {
			List<T> list = new List<T> ();
			foreach (Component c in components) if (c is T && !c.destroyed) list.Add ((T)c);
			return list.ToArray ();
		}

		public Component GetComponent (Type type) {
			foreach (Component c in components) if (type.IsInstanceOfType (c) && !c.destroyed) return c;
			return null;
		}

		// Looks at the object itself, then its active children, depth first.
		public T GetComponentInChildren<T> () where T : Component {
			foreach (GameObject go in Host.Hierarchy (this)) {
				if (go != this && !go.activeInHierarchy) continue;
				T t = go.GetComponent<T> ();
				if (t != null) return t;
			}
			return null;
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			if (activeInHierarchy) Host.Wake (new[] { this });
			return c;
		}

		public void SendMessage (string methodName) { SendMessage (methodName, null); }
		public void SendMessage (string methodName, object value) {
			foreach (Component c in components.ToArray ()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.destroyed) Host.Send (b, methodName, value);
			}
		}

		/// <summary>
		/// Only the whole name is compared in this stub, unlike Unity, where a name containing '/'
		/// is followed as a path through the hierarchy.
		/// </summary>
		public static GameObject Find (string name) {
			foreach (GameObject go in Host.objects) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject FindWithTag (string tag) {
			foreach (GameObject go in Host.objects) if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Host.objects.FindAll (go => go.tag == tag && go.activeInHierarchy).ToArray ();
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Light light { get { return GetComponent<Light> (); } }
		public ConstantForce constantForce { get { return GetComponent<ConstantForce> (); } }
	}

	public class Component : Object {
		internal bool awoken, started, live;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
		public Component GetComponent (Type type) { return gameObject.GetComponent (type); }
		public T GetComponentInChildren<T> () where T : Component { return gameObject.GetComponentInChildren<T> (); }
		public void SendMessage (string methodName) { gameObject.SendMessage (methodName, null); }
		public void SendMessage (string methodName, object value) { gameObject.SendMessage (methodName, value); }

		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Collider collider { get { return gameObject.collider; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Light light { get { return gameObject.light; } }
		public ConstantForce constantForce { get { return gameObject.constantForce; } }

		internal virtual Component CloneFor (GameObject go) {
			Component c = (Component)MemberwiseClone ();
			c.gameObject = go;
			c.awoken = c.started = c.live = false;
			return c;
		}
	}

	public class Behaviour : Component {
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (value == isEnabled) return;
				isEnabled = value;
				MonoBehaviour b = this as MonoBehaviour;
				if (b == null) return;
				if (value && awoken && gameObject.activeInHierarchy) {
					live = true;
					Host.Send (b, "OnEnable", null);
				} else if (!value) {
					live = false;
				}
			}
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal float until;
		internal int frame;
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke (string methodName, float time) { Host.Invoke (this, methodName, time); }

		public Coroutine StartCoroutine (IEnumerator routine) { return Host.StartCoroutine (this, routine); }
		public Coroutine StartCoroutine (string methodName) {
			return StartCoroutine ((IEnumerator)Host.Call (this, methodName));
		}
	}

	public enum Space { World, Self }

	public class Transform : Component {
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localScale = Vector3.one;

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

		// Setting the parent keeps the world position and rotation.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 pos = position;
				Quaternion rot = rotation;
				if (parentTransform != null) parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null) value.children.Add (this);
				position = pos;
				rotation = rot;
			}
		}

		/// <summary>
		/// Only direct children whose whole name matches are found in this stub, unlike Unity,
		/// which also follows '/'-separated paths down to deeper children.
		/// </summary>
		public Transform Find (string name) {
			return children.Find (c => c.name == name);
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 position {
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint (localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint (value); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 lossyScale {
			get { return parentTransform == null ? localScale : Vector3.Scale (parentTransform.lossyScale, localScale); }
		}

		public Vector3 TransformPoint (Vector3 p) { return position + rotation * Vector3.Scale (lossyScale, p); }
		public Vector3 InverseTransformPoint (Vector3 p) {
			Vector3 v = Quaternion.Inverse (rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3 (s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}
		public Vector3 TransformDirection (Vector3 d) { return rotation * d; }

		public void Rotate (Vector3 eulers) { localRot = localRot * Quaternion.Euler (eulers); }
		public void Rotate (float x, float y, float z) { Rotate (new Vector3 (x, y, z)); }
		public void Rotate (Vector3 axis, float angle) { localRot = localRot * Quaternion.AngleAxis (angle, axis); }

		public void Translate (Vector3 translation, Space relativeTo) {
			position = position + (relativeTo == Space.Self ? TransformDirection (translation) : translation);
		}

		internal override Component CloneFor (GameObject go) {
			Transform t = (Transform)base.CloneFor (go);
			t.children = new List<Transform> ();
			t.parentTransform = null;
			return t;
		}

		// Host's part: places a child under this one without moving it in its parent's space.
		internal void Adopt (Transform child) {
			child.parentTransform = this;
			children.Add (child);
		}
	}
}
