// Stand-in for the game engine's object model: objects, game objects, components, behaviours and
// transforms. Values are kept and read back; the frame loop and messages live in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		[NonSerialized] string objectName = "";
		[NonSerialized] internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original)
		{
			return Engine.Copy(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Copy(original, position, rotation);
		}

		public static void Destroy(Object obj, float t = 0)
		{
			Engine.Destroy(obj, t);
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return Engine.FindObjectsOfType(type);
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool activeSelf = true;
		[NonSerialized] internal bool isPrefab;
		[NonSerialized] Transform ownTransform;
		public int layer;
		public string tag = "Untagged";

		/// <summary>
		/// With no argument the name is "GameObject" here, whereas Unity names it "New Game
		/// Object".
		/// </summary>
		public GameObject(string name = "GameObject")
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.gameObject = this;
			components.Add(ownTransform);
			Engine.Register(this);
		}

		public Transform transform { get { return ownTransform; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return Engine.AddComponent(this, type); }

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponentInChildren<T>() where T : class
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
		{
			List<T> found = new List<T>();
			foreach (GameObject o in Engine.Tree(this, includeInactive))
				foreach (Component c in o.components)
					if (c is T t) found.Add(t);
			return found.ToArray();
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Engine.Message(new[] { this }, methodName, value, options);
		}

		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			List<GameObject> chain = new List<GameObject>();
			for (Transform t = transform; t != null; t = t.parent) chain.Add(t.gameObject);
			Engine.Message(chain, methodName, value, options);
		}

		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Engine.Message(Engine.Tree(this, false), methodName, value, options);
		}
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

		public void SetActiveRecursively(bool state) { Engine.SetActive(this, state); }

		/// <summary>Nothing is animated in the stand-in, so sampling a pose changes nothing.</summary>
		public void SampleAnimation(AnimationClip clip, float time) { }

		public static GameObject Find(string name) { return Engine.Find(name); }

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array here, unlike Unity, which throws.
			return Engine.SceneObjects().FindAll(o => o.tag == tag).ToArray();
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject owner;
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;

		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		/// <summary>Built-in components' own start (an animation that plays by itself).</summary>
		internal virtual void EngineStart() { }

		public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class { return owner.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { owner.SendMessageUpwards(methodName, value, options); }
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { owner.BroadcastMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { owner.BroadcastMessage(methodName, null, options); }

		public Renderer renderer { get { return owner.renderer; } }
		public Collider collider { get { return owner.collider; } }
		public AudioSource audio { get { return owner.audio; } }
		public Animation animation { get { return owner.animation; } }
		public Camera camera { get { return owner.camera; } }
		public GUIText guiText { get { return owner.guiText; } }
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set { Engine.SetEnabled(this, value); }
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int startFrame;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this); }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				SetParentKeepLocal(value);
				position = p;
				rotation = r;
			}
		}

		internal void SetParentKeepLocal(Transform value)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
			set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		/// <summary>
		/// This Transform has no scale, so points are only rotated and moved. Unity also applies
		/// each transform's scale on the way up.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localRotation * p + localPosition;
			return parent == null ? local : parent.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 inParent = parent == null ? p : parent.InverseTransformPoint(p);
			return Quaternion.Inverse(localRotation) * (inParent - localPosition);
		}

		public int GetChildCount() { return children.Count; }
		public Transform GetChild(int index) { return children[index]; }
	}
}
