// Stand-in for the Unity engine (UnityEngine): the player loop. Host side (not Unity API): Reset, Frame, Run, Pause, SetScreen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Plays the Unity player's part: keeps the scene's objects, runs the scripts' lifecycle, frames, invokes,
	/// coroutines and messages.
	/// </summary>
	public static partial class Player
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Behaviour> behaviours = new List<Behaviour>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, MethodInfo> method_cache = new Dictionary<string, MethodInfo>();
		internal static string data_folder = Path.Combine(Path.GetTempPath(), "unity-player");

		class Invocation { public MonoBehaviour owner; public string method; public float time; }
		class Routine { public MonoBehaviour owner; public IEnumerator body; public object wait; public int frame; public float time; public Coroutine handle = new Coroutine(); }

		#region host
		/// <summary>Destroys every object and starts a new scene whose files lie under data_folder.</summary>
		public static void Reset(string dataFolder)
		{
			foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToArray()) Destroy(go);
			objects.Clear();
			behaviours.Clear();
			invocations.Clear();
			routines.Clear();
			Time.time = 0;
			Time.deltaTime = 0;
			Time.frameCount = 0;
			Input.Reset();
			Resources.assets.Clear();
			data_folder = Path.GetFullPath(dataFolder);
			Directory.CreateDirectory(data_folder);
			PlayerPrefs.Load();
		}

		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

		/// <summary>One frame: pending Starts, Update, due Invokes, coroutines, LateUpdate.</summary>
		public static void Frame(float seconds)
		{
			// Unlike Unity, a frame here runs no FixedUpdate, OnGUI or rendering callbacks.
			Time.deltaTime = seconds;
			Time.time += seconds;
			Time.frameCount++;
			Input.BeginFrame();

			bool starting = true;
			while (starting)
			{
				starting = false;
				foreach (Behaviour b in behaviours.ToArray())
				{
					if (!b.live || b.started) continue;
					b.started = starting = true;
					IEnumerator routine = Call(b, "Start") as IEnumerator;
					if (routine != null) StartCoroutine((MonoBehaviour)b, routine);
				}
			}
			foreach (Behaviour b in behaviours.ToArray()) if (b.live && b.started) Call(b, "Update");

			foreach (Invocation due in invocations.Where(i => i.time <= Time.time + 1e-4f).OrderBy(i => i.time).ToArray())
			{
				if (!invocations.Remove(due)) continue;
				// An invoked method that the behaviour lacks is skipped silently here, while Unity
				// logs that it couldn't be called.
				Call(due.owner, due.method);
			}
			foreach (Routine r in routines.ToArray()) if (routines.Contains(r) && Ready(r)) Step(r);

			foreach (Behaviour b in behaviours.ToArray()) if (b.live && b.started) Call(b, "LateUpdate");
		}

		/// <summary>Frames of 1/30 s until that much time has passed.</summary>
		public static void Run(float seconds)
		{
			const float step = 1f / 30f;
			for (float t = 0; t < seconds - 1e-4f; t += step) Frame(Math.Min(step, seconds - t));
		}

		/// <summary>OnApplicationPause to every live behaviour.</summary>
		public static void Pause(bool paused)
		{
			foreach (Behaviour b in behaviours.ToArray()) if (b.live) Call(b, "OnApplicationPause", paused);
		}
		#endregion

		#region objects
		internal static void Register(GameObject go) { objects.Add(go); }

		internal static GameObject Find(string name)
		{
			return objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		internal static T[] FindObjects<T>(bool includeInactive) where T : Object
		{
			return objects.Where(o => includeInactive || o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in required.types)
					if (t != null && go.GetComponent(t) == null) AddComponent(go, t);

			Component c = AddRaw(go, type);
			Behaviour b = c as Behaviour;
			if (b != null && go.activeInHierarchy) Wake(b);
			return c;
		}

		static Component AddRaw(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = go;
			go.components.Add(c);
			if (c is Behaviour) behaviours.Add((Behaviour)c);
			return c;
		}

		/// <summary>Awake once, then OnEnable while enabled and active.</summary>
		static void Wake(Behaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b.is_enabled && !b.live && !b.destroyed && b.owner.activeInHierarchy)
			{
				b.live = true;
				Call(b, "OnEnable");
			}
		}

		static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!go.activeInHierarchy) return;
				if (c is Behaviour && !c.destroyed) Wake((Behaviour)c);
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (go.activeInHierarchy && child.gameObject.active) Activate(child.gameObject);
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b == null) continue;
				routines.RemoveAll(r => r.owner == b);
				if (!b.live) continue;
				b.live = false;
				Call(b, "OnDisable");
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.active) Deactivate(child.gameObject);
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.active == value) return;
			bool was = go.activeInHierarchy;
			go.active = value;
			if (!was && go.activeInHierarchy) Activate(go);
			else if (was && !go.activeInHierarchy) Deactivate(go);
		}

		internal static void SetEnabled(Behaviour b, bool value)
		{
			if (b.is_enabled == value) return;
			b.is_enabled = value;
			if (value && b.owner.activeInHierarchy) Wake(b);
			else if (!value && b.live)
			{
				b.live = false;
				Call(b, "OnDisable");
			}
		}

		internal static void SetParent(Transform t, Transform parent)
		{
			if (t.parent_transform == parent) return;
			Vector3 position = t.position, scale = t.lossyScale;
			Quaternion rotation = t.rotation;
			bool was = t.gameObject.activeInHierarchy;

			if (t.parent_transform != null) t.parent_transform.children.Remove(t);
			t.parent_transform = parent;
			if (parent != null) parent.children.Add(t);

			t.position = position;
			t.rotation = rotation;
			Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
			t.localScale = new Vector3(Transform.Divide(scale.x, ps.x), Transform.Divide(scale.y, ps.y), Transform.Divide(scale.z, ps.z));

			bool now = t.gameObject.activeInHierarchy;
			if (!was && now) Activate(t.gameObject);
			else if (was && !now) Deactivate(t.gameObject);
		}

		internal static void Destroy(Object obj)
		{
			if (!obj) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null)
			{
				if (go.activeInHierarchy) Deactivate(go);
				if (go.transform.parent_transform != null) go.transform.parent_transform.children.Remove(go.transform);
				Teardown(go);
			}
			else if (c is Transform) Debug.LogError("Can't destroy Transform component of " + c.name);
			else if (c != null)
			{
				Behaviour b = c as Behaviour;
				if (b != null && b.live)
				{
					b.live = false;
					Call(b, "OnDisable");
				}
				Remove(c);
				c.owner.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void Teardown(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray()) Teardown(child.gameObject);
			foreach (Component c in go.components.ToArray()) Remove(c);
			go.destroyed = true;
			objects.Remove(go);
		}

		static void Remove(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null)
			{
				if (b.awoken) Call(b, "OnDestroy");
				behaviours.Remove(b);
				invocations.RemoveAll(i => i.owner == b);
				routines.RemoveAll(r => r.owner == b);
			}
			c.destroyed = true;
		}
		#endregion

		#region instantiate
		/// <summary>
		/// Clones a whole hierarchy: a fresh component of each type with its serialized fields copied, references
		/// into the cloned hierarchy pointed at the clone. The copy wakes once complete.
		/// </summary>
		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (source == null)
			{
				Object copy = original.MemberwiseCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}

			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = Build(source, null, map);
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			root.name = source.name + "(Clone)";
			root.transform.localPosition = source.transform.position;
			root.transform.localRotation = source.transform.rotation;
			root.transform.localScale = source.transform.lossyScale;
			SetActive(root, source.active);
			return original is Component ? (Object)map[original] : root;
		}

		static GameObject Build(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name);
			go.active = parent != null && source.active;
			go.layer = source.layer;
			go.hideFlags = source.hideFlags;
			if (parent != null)
			{
				go.transform.parent_transform = parent;
				parent.children.Add(go.transform);
			}
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components.Skip(1)) map[c] = AddRaw(go, c.GetType());
			foreach (Transform child in source.transform.children) Build(child.gameObject, go.transform, map);
			return go;
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsLiteral || f.IsInitOnly || f.IsNotSerialized) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		static void CopyFields(object source, object target, Dictionary<object, object> map)
		{
			for (Type t = source.GetType(); t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f)) f.SetValue(target, Remap(f.GetValue(source), map));
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			object mapped;
			// Delegate fields are copied by reference here, whereas Unity doesn't serialize plain
			// delegates, so its clone keeps the value its own initializers gave.
			if (value == null || value is string || value.GetType().IsValueType || value is Delegate) return value;
			if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			if (value.GetType().IsSerializable && value.GetType().Assembly != typeof(object).Assembly)
			{
				object copy = Activator.CreateInstance(value.GetType(), true);
				CopyFields(value, copy, map);
				return copy;
			}
			// A reference of any other type, a Dictionary for one, ends up shared by original and
			// clone here, whereas Unity leaves a field it can't serialize at the clone's own
			// initial value.
			return value;
		}
		#endregion

		#region messages, invokes and coroutines
		/// <summary>The most-derived method of that name, whatever its visibility.</summary>
		static MethodInfo Method(Type type, string name, int parameters)
		{
			string key = type.FullName + "." + name + "/" + parameters;
			MethodInfo found;
			lock (method_cache)
			{
				if (method_cache.TryGetValue(key, out found)) return found;
				for (Type t = type; t != null && found == null; t = t.BaseType)
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
				method_cache[key] = found;
			}
			return found;
		}

		/// <summary>Calls a script method; an exception is logged and the player goes on, as Unity does.</summary>
		static object Call(Behaviour b, string name, params object[] args)
		{
			MethodInfo m = Method(b.GetType(), name, args.Length);
			if (m == null && args.Length == 1) m = Method(b.GetType(), name, 0);
			if (m == null) return null;
			try
			{
				return m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			catch (ArgumentException)
			{
				Debug.LogError(b.GetType().Name + "." + name + " can't take " + args[0]);
			}
			return null;
		}

		internal static void Send(GameObject go, string name, object value, bool has_value)
		{
			foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray())
				if (!b.destroyed) { if (has_value) Call(b, name, value); else Call(b, name); }
		}

		internal static void Broadcast(GameObject go, string name, object value, bool has_value)
		{
			if (!go.activeInHierarchy) return;
			Send(go, name, value, has_value);
			foreach (Transform child in go.transform.children.ToArray()) Broadcast(child.gameObject, name, value, has_value);
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time)
		{
			invocations.Add(new Invocation { owner = owner, method = method, time = Time.time + time });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invocations.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
		}

		/// <summary>Runs the coroutine to its first yield at once, then from the frames.</summary>
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
			return r.handle;
		}

		static bool Ready(Routine r)
		{
			if (r.wait is WaitForSeconds) return Time.time + 1e-4f >= r.time;
			if (r.wait is WWW) return ((WWW)r.wait).isDone;
			if (r.wait is Coroutine) return ((Coroutine)r.wait).done;
			return Time.frameCount >= r.frame;
		}

		static void Step(Routine r)
		{
			bool more;
			try
			{
				more = r.body.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more)
			{
				routines.Remove(r);
				r.handle.done = true;
				return;
			}
			r.wait = r.body.Current;
			r.frame = Time.frameCount + 1;
			if (r.wait is WaitForSeconds) r.time = Time.time + ((WaitForSeconds)r.wait).seconds;
		}
		#endregion
	}
}
