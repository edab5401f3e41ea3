// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public partial class Object
	{
		string object_name = "";
		internal bool destroyed;
		public HideFlags hideFlags;

		public virtual string name { get { return object_name; } set { object_name = value; } }

		/// <summary>A destroyed object tests false and equals null, as in Unity.</summary>
		internal static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b)
		{
			if (!Alive(a) || !Alive(b)) return !Alive(a) && !Alive(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && !Alive(this)); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		internal Object MemberwiseCopy() { return (Object)MemberwiseClone(); }

		public static Object Instantiate(Object original) { return Player.Clone(original); }
		/// <summary>
		/// The object is torn down at once here, with OnDisable and OnDestroy running inside this
		/// call, whereas Unity delays the destruction until the end of the current frame.
		/// </summary>
		public static void Destroy(Object obj) { Player.Destroy(obj); }
		public static T[] FindObjectsOfType<T>() where T : Object { return Player.FindObjects<T>(false); }
	}

	public sealed partial class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			Player.Register(this);
			Player.AddComponent(this, typeof(Transform));
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive(bool value) { Player.SetActive(this, value); }

		public T AddComponent<T>() where T : Component { return (T)Player.AddComponent(this, typeof(T)); }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}
		static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			found.AddRange(go.components.OfType<T>());
			foreach (Transform child in go.transform.children) Collect(child.gameObject, includeInactive, found);
		}

		/// <summary>
		/// When no behaviour has the method, nothing happens here, while Unity by default logs an
		/// error for a message that finds no receiver.
		/// </summary>
		public void SendMessage(string method) { Player.Send(this, method, null, false); }
		public void SendMessage(string method, object value) { Player.Send(this, method, value, true); }
		public void BroadcastMessage(string method) { Player.Broadcast(this, method, null, false); }
		public void BroadcastMessage(string method, object value) { Player.Broadcast(this, method, value, true); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find(string name) { return Player.Find(name); }
	}

	public partial class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string method) { owner.SendMessage(method); }
		public void SendMessage(string method, object value) { owner.SendMessage(method, value); }
		public void BroadcastMessage(string method) { owner.BroadcastMessage(method); }
		public void BroadcastMessage(string method, object value) { owner.BroadcastMessage(method, value); }

		public Renderer renderer { get { return owner.renderer; } }
		public Camera camera { get { return owner.camera; } }
		public Animation animation { get { return owner.animation; } }
		public Collider collider { get { return owner.collider; } }
	}

	public partial class Behaviour : Component
	{
		[SerializeField] internal bool is_enabled = true;
		internal bool awoken, live, started;

		/// <summary>Enabling a behaviour of an active object runs OnEnable, disabling it OnDisable.</summary>
		public bool enabled { get { return is_enabled; } set { Player.SetEnabled(this, value); } }
	}

	public partial class MonoBehaviour : Behaviour
	{
		public void Invoke(string method, float time) { Player.Invoke(this, method, time); }
		public void CancelInvoke() { Player.CancelInvoke(this, null); }
		public void CancelInvoke(string method) { Player.CancelInvoke(this, method); }
		/// <summary>
		/// The coroutine starts here even when the object is inactive, whereas Unity refuses that
		/// with an error.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartCoroutine(this, routine); }
	}

	public partial class Transform : Component, IEnumerable
	{
		[SerializeField] Vector3 local_position = Vector3.zero;
		[SerializeField] Quaternion local_rotation = Quaternion.identity;
		[SerializeField] Vector3 local_scale = Vector3.one;
		internal Transform parent_transform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return local_position; } set { local_position = value; } }
		public Quaternion localRotation { get { return local_rotation; } set { local_rotation = value; } }
		public Vector3 localScale { get { return local_scale; } set { local_scale = value; } }
		public Vector3 localEulerAngles { get { return local_rotation.eulerAngles; } set { local_rotation = Quaternion.Euler(value); } }

		/// <summary>Setting the parent keeps the world pose, as in Unity.</summary>
		public Transform parent { get { return parent_transform; } set { Player.SetParent(this, value); } }

		public Vector3 position
		{
			get { return parent_transform == null ? local_position : parent_transform.TransformPoint(local_position); }
			set { local_position = parent_transform == null ? value : parent_transform.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parent_transform == null ? local_rotation : parent_transform.rotation * local_rotation; }
			set { local_rotation = parent_transform == null ? value : Quaternion.Inverse(parent_transform.rotation) * value; }
		}
		public Vector3 lossyScale
		{
			get { return parent_transform == null ? local_scale : Vector3.Scale(parent_transform.lossyScale, local_scale); }
		}
		public Matrix4x4 localToWorldMatrix { get { return Matrix4x4.TRS(position, rotation, lossyScale); } }

		/// <summary>
		/// Built from the world position, rotation and lossyScale, this differs from Unity under a
		/// rotated parent with non-uniform scale, where Unity applies the full parent matrices,
		/// skew included.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 d = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(Divide(d.x, s.x), Divide(d.y, s.y), Divide(d.z, s.z));
		}
		internal static float Divide(float a, float b) { return b == 0 ? 0 : a / b; }

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string name) { return Find(name); }
		/// <summary>A direct child by name, or a path of names separated by '/'.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}
}
