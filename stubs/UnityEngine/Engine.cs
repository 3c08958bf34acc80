// Stand-in for the game engine's player loop, the part that a host program drives: it registers
// scenes, loads them, steps frames of 1/30 s and delivers the scripts' messages by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Frame hands this fixed step to Time.Advance on every frame. Unity measures how long each
		/// frame takes.
		/// </summary>
		public const float FrameTime = 1f / 30f;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static bool building;
		static int loadedIndex = -1;
		static int pendingScene = -1;

		/// <summary>Every line printed through Debug.Log or by the engine, in order.</summary>
		public static readonly List<string> Log = new List<string>();
		public static Action<string> Output = Console.WriteLine;
		static int FrameCount;

		// The touches of the current frame, as the host sets them; cleared after each frame.
		public static readonly List<Touch> Touches = new List<Touch>();

		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
		public static int LoadedIndex { get { return loadedIndex; } }
		public static string LoadedScene { get { return loadedIndex < 0 ? "" : scenes[loadedIndex].Key; } }

		public static void WriteLine(string line)
		{
			Log.Add(line);
			if (Output != null) Output(line);
		}

		internal static void Error(string line)
		{
			WriteLine("Error: " + line);
		}

		/// <summary>Destroys every object and forgets the scenes, the saved prefs and the time.</summary>
		public static void Reset()
		{
			foreach (GameObject o in objects.ToArray())
				if (o.transform.parent == null) DestroyNow(o);
			objects.Clear();
			destroys.Clear();
			coroutines.Clear();
			scenes.Clear();
			loadedIndex = pendingScene = -1;
			Log.Clear();
			FrameCount = 0;
			Touches.Clear();
			PlayerPrefs.DeleteAll();
			Time.Reset();
			AudioListener.volume = 1;
		}

		internal static void Register(GameObject o) { objects.Add(o); }

		/// <summary>Makes a template of the object tree: outside the scene, it gets no messages.</summary>
		public static GameObject Prefab(GameObject root)
		{
			foreach (GameObject o in Tree(root, true))
			{
				o.isPrefab = true;
				objects.Remove(o);
			}
			return root;
		}

		public static void LoadScene(string name)
		{
			LoadScene(scenes.FindIndex(s => s.Key == name));
		}

		public static void LoadScene(int index)
		{
			foreach (GameObject o in objects.ToArray())
				if (o.transform.parent == null) DestroyNow(o);
			destroys.Clear();
			coroutines.Clear();
			loadedIndex = index;
			Time.timeSinceLevelLoad = 0;
			WriteLine("Scene loaded: " + scenes[index].Key);
			building = true;
			try
			{
				scenes[index].Value();
			}
			finally
			{
				building = false;
			}
			foreach (GameObject o in objects.ToArray())
				if (!o.destroyed && o.activeInHierarchy)
					foreach (Component c in o.components.ToArray())
						Awaken(c);
		}

		internal static void RequestLoad(int index)
		{
			if (index < 0 || index >= scenes.Count)
				Error("Scene " + index + " is not in the build");
			else
				pendingScene = index;
		}

		internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

		public static void Frame()
		{
			FrameCount++;
			Time.Advance(FrameTime);
			List<Component> all = new List<Component>();
			foreach (GameObject o in objects.ToArray())
				all.AddRange(o.components);

			foreach (Component c in all)
			{
				if (!Live(c) || !c.awoken || c.started || (c is Behaviour b && !b.enabled))
					continue;
				c.started = true;
				if (c is MonoBehaviour mb)
				{
					if (Invoke(mb, "Start", null) is IEnumerator routine)
						StartCoroutine(mb, routine);
				}
				else
				{
					c.EngineStart();
				}
			}
			// Physics is stepped once per frame, with the frame's time, before Update. Unity runs
			// its physics at its own fixed interval, which can mean no step or several steps in
			// one frame.
			Physics.Step(all, Time.deltaTime);
			CallEnabled(all, "Update");
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (!coroutines.Contains(co) || co.startFrame == FrameCount)
					continue;
				if (!Live(co.owner) || !Step(co))
					coroutines.Remove(co);
			}
			foreach (Component c in all)
				if (c is Animation a && Live(a) && a.enabled)
					a.Advance(Time.deltaTime);
			CallEnabled(all, "LateUpdate");

			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
			{
				if (d.Value <= Time.time)
				{
					destroys.Remove(d);
					DestroyNow(d.Key);
				}
			}
			if (pendingScene >= 0)
			{
				int index = pendingScene;
				pendingScene = -1;
				LoadScene(index);
			}
			Touches.Clear();
		}

		static void CallEnabled(List<Component> all, string message)
		{
			foreach (Component c in all)
				if (c is MonoBehaviour mb && mb.started && Live(mb) && mb.enabled)
					Invoke(mb, message, null);
		}

		internal static bool Live(Component c)
		{
			return !c.destroyed && !c.owner.destroyed && !c.owner.isPrefab && c.owner.activeInHierarchy;
		}

		internal static List<GameObject> SceneObjects()
		{
			return objects.FindAll(o => !o.destroyed && o.activeInHierarchy);
		}

		/// <summary>The object and its descendants, parents first; inactive ones only when asked.</summary>
		internal static List<GameObject> Tree(GameObject root, bool includeInactive)
		{
			List<GameObject> tree = new List<GameObject>();
			AddTree(root, includeInactive, tree);
			return tree;
		}

		static void AddTree(GameObject o, bool includeInactive, List<GameObject> tree)
		{
			if (o.destroyed || (!includeInactive && !o.activeInHierarchy))
				return;
			tree.Add(o);
			foreach (Transform child in o.transform.children.ToArray())
				AddTree(child.gameObject, includeInactive, tree);
		}

		public static string PathOf(GameObject o)
		{
			Transform parent = o.transform.parent;
			return parent == null ? o.name : PathOf(parent.gameObject) + "/" + o.name;
		}

		internal static GameObject Find(string name)
		{
			foreach (GameObject o in SceneObjects())
				if (o.name == name)
					return o;
			return null;
		}

		internal static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject o in SceneObjects())
			{
				if (type == typeof(GameObject))
					found.Add(o);
				else
					found.AddRange(o.components.FindAll(c => type.IsInstanceOfType(c) && !c.destroyed));
			}
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
				result.SetValue(found[i], i);
			return (Object[])result;
		}

		// ---- lifecycle ----

		internal static Component AddComponent(GameObject o, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = o;
			o.components.Add(c);
			if (!building && !o.isPrefab && o.activeInHierarchy)
				Awaken(c);
			return c;
		}

		static void Awaken(Component c)
		{
			if (c.awoken || c.destroyed)
				return;
			c.awoken = true;
			if (c is MonoBehaviour mb)
			{
				Invoke(mb, "Awake", null);
				if (mb.enabled && Live(mb))
					Invoke(mb, "OnEnable", null);
			}
		}

		internal static void SetActive(GameObject root, bool state)
		{
			List<GameObject> tree = Tree(root, true);
			List<bool> was = tree.ConvertAll(o => o.activeInHierarchy);
			// Every object in the tree takes the new state, children included. Turning a parent
			// off and on again therefore also turns on children that were off. In Unity only the
			// object's own activeSelf changes.
			foreach (GameObject o in tree)
				o.activeSelf = state;
			if (building || root.isPrefab)
				return;
			for (int i = 0; i < tree.Count; i++)
			{
				bool now = tree[i].activeInHierarchy;
				foreach (Component c in tree[i].components.ToArray())
				{
					if (now && !was[i])
					{
						if (!c.awoken)
							Awaken(c);
						else if (c is MonoBehaviour mb && mb.enabled)
							Invoke(mb, "OnEnable", null);
					}
					else if (!now && was[i] && c is MonoBehaviour mb && c.awoken)
					{
						if (mb.enabled)
							Invoke(mb, "OnDisable", null);
						StopCoroutines(mb);
					}
				}
			}
		}

		internal static void SetEnabled(Behaviour b, bool value)
		{
			if (b.isEnabled == value)
				return;
			b.isEnabled = value;
			if (b is MonoBehaviour mb && mb.awoken && Live(mb))
				Invoke(mb, value ? "OnEnable" : "OnDisable", null);
		}

		internal static void Destroy(Object o, float delay)
		{
			if (o)
				destroys.Add(new KeyValuePair<Object, float>(o, Time.time + delay));
		}

		static void DestroyNow(Object target)
		{
			if (!target)
				return;
			if (target is Component component)
			{
				DestroyComponent(component);
				component.owner.components.Remove(component);
				return;
			}
			GameObject root = (GameObject)target;
			List<GameObject> tree = Tree(root, true);
			foreach (GameObject o in tree)
				foreach (Component c in o.components.ToArray())
					DestroyComponent(c);
			foreach (GameObject o in tree)
			{
				o.destroyed = true;
				objects.Remove(o);
			}
			root.transform.SetParentKeepLocal(null);
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed)
				return;
			if (c is MonoBehaviour mb && mb.awoken && !c.owner.isPrefab)
			{
				if (mb.enabled && c.owner.activeInHierarchy)
					Invoke(mb, "OnDisable", null);
				Invoke(mb, "OnDestroy", null);
				StopCoroutines(mb);
			}
			c.destroyed = true;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine, startFrame = FrameCount };
			if (Step(co))
				coroutines.Add(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			coroutines.RemoveAll(co => co.owner == (object)owner);
		}

		/// <summary>Runs the routine to its next yield; every yield waits one frame.</summary>
		static bool Step(Coroutine co)
		{
			try
			{
				// Whatever the routine yields is ignored, so a WaitForSeconds or a nested routine
				// still resumes on the next frame. Unity waits out the seconds or the nested
				// routine first.
				return co.routine.MoveNext();
			}
			catch (Exception e)
			{
				Error(Describe(e, co.owner.GetType().Name + " coroutine"));
				return false;
			}
		}

		// ---- messages ----

		internal static void Message(IEnumerable<GameObject> targets, string name, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject o in new List<GameObject>(targets))
			{
				if (o.destroyed || o.isPrefab || !o.activeInHierarchy)
					continue;
				foreach (Component c in o.components.ToArray())
				{
					if (c is MonoBehaviour mb && !mb.destroyed && FindMethod(mb.GetType(), name) != null)
					{
						received = true;
						Invoke(mb, name, value);
					}
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Error("SendMessage " + name + " has no receiver!");
		}

		/// <summary>Sends a message that needs no receiver, as physics does.</summary>
		internal static void Notify(GameObject o, string name, object value)
		{
			Message(new[] { o }, name, value, SendMessageOptions.DontRequireReceiver);
		}

		static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1)
					{
						found = m;
						break;
					}
				}
			}
			methods[key] = found;
			return found;
		}

		static object Invoke(MonoBehaviour target, string name, object value)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null)
				return null;
			ParameterInfo[] parameters = m.GetParameters();
			object[] args = null;
			if (parameters.Length == 1)
			{
				Type p = parameters[0].ParameterType;
				args = new[] { value ?? (p.IsValueType ? Activator.CreateInstance(p) : null) };
			}
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Error(Describe(e.InnerException, target.GetType().Name + "." + name));
				return null;
			}
		}

		static string Describe(Exception e, string where)
		{
			string[] stack = (e.StackTrace ?? "").Split('\n');
			return e.GetType().Name + " in " + where + ": " + e.Message + " " + stack[0].Trim();
		}

		// ---- instantiate ----

		internal static Object Copy(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject sourceRoot = (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			List<GameObject> copies = new List<GameObject>();
			foreach (GameObject source in Tree(sourceRoot, true))
			{
				GameObject copy = new GameObject(source.name);
				copies.Add(copy);
				copy.layer = source.layer;
				copy.tag = source.tag;
				copy.activeSelf = source.activeSelf;
				map[source] = copy;
				map[source.transform] = copy.transform;
				Transform t = copy.transform;
				t.localPosition = source.transform.localPosition;
				t.localRotation = source.transform.localRotation;
				if (source != sourceRoot)
					t.SetParentKeepLocal((Transform)map[source.transform.parent]);
				foreach (Component c in source.components)
				{
					if (c is Transform)
						continue;
					Component made = (Component)Activator.CreateInstance(c.GetType(), true);
					made.owner = copy;
					copy.components.Add(made);
					map[c] = made;
					pairs.Add(new KeyValuePair<Component, Component>(c, made));
				}
			}
			foreach (KeyValuePair<Component, Component> pair in pairs)
				CopyFields(pair.Key, pair.Value, map);
			GameObject root = copies[0];
			root.name = sourceRoot.name + "(Clone)";
			if (position.HasValue)
			{
				root.transform.position = position.Value;
				root.transform.rotation = rotation.Value;
			}
			if (!building)
				foreach (GameObject o in copies)
					if (!o.destroyed && o.activeInHierarchy)
						foreach (Component c in o.components.ToArray())
							Awaken(c);
			return map[original];
		}

		static readonly Assembly engineAssembly = typeof(Engine).Assembly;

		static void CopyFields(object source, object target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				bool builtIn = t.Assembly == engineAssembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Non-public fields of the game's own scripts are never copied, even when
					// marked SerializeField, though Unity's Instantiate copies those. Fields of
					// the engine's own classes are copied whether public or not.
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || (!builtIn && !f.IsPublic) || !Serialized(f.FieldType))
						continue;
					f.SetValue(target, CopyValue(f.GetValue(source), map));
				}
			}
		}

		/// <summary>What a scene file keeps of a field: values, references, arrays, lists and
		/// [Serializable] classes; never delegates.</summary>
		static bool Serialized(Type t)
		{
			if (typeof(Delegate).IsAssignableFrom(t))
				return false;
			if (t.IsArray)
				return Serialized(t.GetElementType());
			// Lists and arrays are judged by their element type, so a list of lists or an array of
			// lists counts as kept here. Unity does not serialize such nested collections and does
			// not copy them on Instantiate.
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return Serialized(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsValueType && (t.Assembly == engineAssembly || t.IsDefined(typeof(SerializableAttribute), false))) || t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null)
				return null;
			if (value is Object o)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type t = value.GetType();
			if (t.IsValueType || t == typeof(string))
				return value;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list)
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in list)
					copy.Add(CopyValue(item, map));
				return copy;
			}
			object made = Activator.CreateInstance(t, true);
			CopyFields(value, made, map);
			return made;
		}
	}
}
