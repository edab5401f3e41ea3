// Stand-in for the Unity engine (UnityEngine): cameras, renderers, colliders, materials, animation and assets.
// No renderer runs here: these keep what is set on them, so a run can read it back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public partial class Camera : Behaviour
	{
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public int cullingMask = -1;

		/// <summary>Orthographic, one world unit a pixel, the camera's position at the screen's centre.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			// Unity projects through the camera's rotation and its field of view or orthographic
			// size, and gives z as distance along the camera's forward axis. This ignores rotation
			// and size, so a point at the camera's x and y always lands at the screen centre, and
			// z is only the world z difference.
			return new Vector3(p.x - c.x + Screen.width / 2f, p.y - c.y + Screen.height / 2f, p.z - c.z);
		}
	}

	public partial class Renderer : Component
	{
		[SerializeField] bool is_enabled = true;
		[SerializeField] Material[] used = new Material[0];
		[SerializeField] bool instanced;

		public bool enabled { get { return is_enabled; } set { is_enabled = value; } }
		public Material[] sharedMaterials { get { return (Material[])used.Clone(); } set { used = value; instanced = false; } }
		public Material sharedMaterial
		{
			get { return used.Length > 0 ? used[0] : null; }
			set { sharedMaterials = new[] { value }; }
		}
		/// <summary>This renderer's own copies of its materials, made on first use.</summary>
		public Material[] materials
		{
			get
			{
				if (!instanced) used = used.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
				instanced = true;
				return (Material[])used.Clone();
			}
			set { used = value; instanced = true; }
		}
		public Material material { get { return materials.FirstOrDefault(); } set { materials = new[] { value }; } }
	}

	public partial class MeshRenderer : Renderer { }
	public partial class MeshFilter : Component { }

	/// <summary>A box around its transform's position: center and size in local units.</summary>
	public partial class Collider : Component
	{
		[SerializeField] bool is_enabled = true;
		public bool enabled { get { return is_enabled; } set { is_enabled = value; } }
		/// <summary>
		/// Unity keeps center and size on BoxCollider alone. Here every Collider carries them, so
		/// each one is treated as a box.
		/// </summary>
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}
	public partial class BoxCollider : Collider { }

	public partial class Shader : Object
	{
		/// <summary>
		/// Unity returns null for a shader name it cannot find. This returns a new shader under any
		/// name, so a lookup never fails.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
		public static void WarmupAllShaders() { }
	}

	public partial class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			color = source.color;
			floats = new Dictionary<string, float>(source.floats);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		public float GetFloat(string property) { float v; return floats.TryGetValue(property, out v) ? v : 0; }
		public void SetFloat(string property, float value) { floats[property] = value; }
		public Vector2 GetTextureOffset(string property) { Vector2 v; return offsets.TryGetValue(property, out v) ? v : Vector2.zero; }
		public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
	}

	public partial class Texture2D : Object
	{
		public readonly int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public partial class TextAsset : Object
	{
		public string text = "";
	}

	public partial class AudioClip : Object { }
	public partial class AnimationClip : Object { }

	[Serializable]
	public partial class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public bool enabled;
		public float speed = 1;
		public float normalizedSpeed = 1;
		public float time;
		public WrapMode wrapMode;
	}

	public partial class Animation : Behaviour, IEnumerable
	{
		[SerializeField] List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
		public void AddClip(AnimationClip clip, string newName) { states.Add(new AnimationState { name = newName, clip = clip }); }

		/// <summary>Plays that clip from its start and stops the others.</summary>
		public bool Play(string name)
		{
			AnimationState played = this[name];
			if (played == null) return false;
			foreach (AnimationState s in states) s.enabled = s == played;
			// Unity's Play leaves a clip that is already playing at its current time and only
			// stops the others. This rewinds it to 0 every time.
			played.time = 0;
			return true;
		}

		public IEnumerator GetEnumerator() { return states.ToList().GetEnumerator(); }
	}
}
