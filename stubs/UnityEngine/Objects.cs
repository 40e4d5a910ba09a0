// Stand-in for the Unity engine (not Unity's code): objects, components and the transform hierarchy.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		string ownName;
		public string name { get => this is Component c ? c.gameObject.name : ownName; set => ownName = value; }

		public static GameObject Instantiate (GameObject original, Transform parent) => original.Copy (parent, "(Clone)");
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			GameObject copy = original.Copy (null, "(Clone)");
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			return copy;
		}
		// Takes effect at the end of the frame.
		public static void Destroy (GameObject gameObject) => Engine.doomed.Add (gameObject);
		// The components of this type on active objects.
		public static T[] FindObjectsOfType<T> () where T : Component =>
			GameObject.all.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<T> ()).ToArray ();
	}

	public class GameObject : Object {
		internal static readonly List<GameObject> all = new List<GameObject> ();
		internal readonly List<Component> components = new List<Component> ();
		public readonly Transform transform;
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			all.Add (this);
		}
		/// <summary>
		/// Only flips the flag here, unlike Unity, which also calls OnEnable or OnDisable on the
		/// object's scripts.
		/// </summary>
		public void SetActive (bool value) => activeSelf = value;
		internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Compares the whole name, unlike Unity, which also takes paths such as "Parent/Child".
		/// </summary>
		public static GameObject Find (string name) => all.FirstOrDefault (g => g.name == name && g.activeInHierarchy);

		public T AddComponent<T> () where T : Component, new() {
			// No Awake or OnEnable call here, unlike Unity, which calls Awake on a new script at
			// once; Start runs on the next Engine.Frame.
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();
		// This object first, then its children in order; inactive children are left out.
		public T[] GetComponentsInChildren<T> () => transform.Tree (false).SelectMany (t => t.gameObject.components.OfType<T> ()).ToArray ();

		internal GameObject Copy (Transform parent, string suffix) {
			GameObject copy = new GameObject (name + suffix) { tag = tag, layer = layer, activeSelf = activeSelf };
			copy.transform.Attach (parent);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			// Components are copied shallowly, so their references keep pointing at the original's
			// objects, unlike Unity's Instantiate, which remaps references inside the copied
			// hierarchy.
			foreach (Component c in components.Skip (1)) {
				Component clone = c.Clone ();
				clone.gameObject = copy;
				copy.components.Add (clone);
			}
			foreach (Transform child in transform.children)
				child.gameObject.Copy (copy.transform, "");
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public T[] GetComponents<T> () => gameObject.GetComponents<T> ();
		public T GetComponentInChildren<T> () => gameObject.GetComponentsInChildren<T> ().FirstOrDefault ();
		public T[] GetComponentsInChildren<T> () => gameObject.GetComponentsInChildren<T> ();
		internal Component Clone () => (Component)MemberwiseClone ();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		Vector3 ToWorld (Vector3 p) {
			p = localPosition + localRotation * Vector3.Scale (localScale, p);
			return parentTransform == null ? p : parentTransform.ToWorld (p);
		}
		Vector3 ToLocal (Vector3 p) {
			if (parentTransform != null)
				p = parentTransform.ToLocal (p);
			return Divide (Quaternion.Inverse (localRotation) * (p - localPosition), localScale);
		}
		static Vector3 Divide (Vector3 a, Vector3 b) => new Vector3 (a.x / b.x, a.y / b.y, a.z / b.z);

		public Vector3 position {
			get => parentTransform == null ? localPosition : parentTransform.ToWorld (localPosition);
			set => localPosition = parentTransform == null ? value : parentTransform.ToLocal (value);
		}
		public Quaternion rotation {
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value;
		}
		internal Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale (parentTransform.lossyScale, localScale);
		public Vector3 forward => rotation * Vector3.forward;

		// Keeps the world position, rotation and scale.
		public Transform parent {
			get => parentTransform;
			set {
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				Attach (value);
				position = p;
				rotation = r;
				localScale = value == null ? s : Divide (s, value.lossyScale);
			}
		}
		internal void Attach (Transform newParent) {
			parentTransform?.children.Remove (this);
			parentTransform = newParent;
			newParent?.children.Add (this);
		}
		public Transform root => parentTransform == null ? this : parentTransform.root;
		public int childCount => children.Count;
		public Transform GetChild (int index) => children [index];
		public void Rotate (float x, float y, float z) => localRotation = localRotation * Quaternion.Euler (x, y, z);

		internal bool IsUnder (Transform t) => this == t || parentTransform != null && parentTransform.IsUnder (t);
		internal IEnumerable<Transform> Tree (bool inactiveToo) {
			yield return this;
			foreach (Transform child in children)
				if (inactiveToo || child.gameObject.activeSelf)
					foreach (Transform t in child.Tree (inactiveToo))
						yield return t;
		}
	}
}
