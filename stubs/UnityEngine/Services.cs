// Stand-in for the Unity engine (UnityEngine): time, input, screen, application folders, prefs, device facts, logging.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static partial class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public struct LocationInfo
	{
		public float latitude;
		public float longitude;
	}

	/// <summary>The device's position; the host sets lastData (zero: no fix).</summary>
	public class LocationService
	{
		public LocationInfo lastData;
	}

	/// <summary>The pointer, touches and keys; the host sets them for the coming frames.</summary>
	public static partial class Input
	{
		static Vector3 pointer, next_pointer;
		static bool down, was_down, next_down;
		static int touches;
		static HashSet<KeyCode> keys = new HashSet<KeyCode>(), next_keys = new HashSet<KeyCode>();
		public static LocationService location = new LocationService();

		public static Vector3 mousePosition { get { return pointer; } }
		/// <summary>A pressed pointer is a finger on the screen.</summary>
		public static int touchCount { get { return touches + (down ? 1 : 0); } }
		public static bool GetMouseButton(int button) { return button == 0 && down; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down && !was_down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !down && was_down; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		public static void SetPointer(Vector3 position, bool pressed) { next_pointer = position; next_down = pressed; }
		public static void SetTouchCount(int count) { touches = count; }
		public static void PressKey(KeyCode key) { next_keys.Add(key); }

		internal static void BeginFrame()
		{
			was_down = down;
			down = next_down;
			pointer = next_pointer;
			keys = next_keys;
			next_keys = new HashSet<KeyCode>();
		}

		internal static void Reset()
		{
			pointer = next_pointer = Vector3.zero;
			down = was_down = next_down = false;
			touches = 0;
			keys.Clear();
			next_keys.Clear();
			location = new LocationService();
		}
	}

	public static partial class Screen
	{
		public static int width { get; internal set; } = 1024;
		public static int height { get; internal set; } = 768;
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	/// <summary>The player plays the app's Android build; its folders lie under the host's data folder.</summary>
	public static partial class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string streamingAssetsPath { get { return Path.Combine(Player.data_folder, "StreamingAssets"); } }
		public static string persistentDataPath { get { return Path.Combine(Player.data_folder, "files"); } }
		public static string temporaryCachePath { get { return Path.Combine(Player.data_folder, "cache"); } }
	}

	/// <summary>Kept in a file in the data folder, written on every change, so a later start reads them.</summary>
	public static partial class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string file { get { return Path.Combine(Player.data_folder, "PlayerPrefs.txt"); } }

		public static int GetInt(string key, int defaultValue = 0)
		{
			string v = Get(key);
			int i;
			return v != null && int.TryParse(v, out i) ? i : defaultValue;
		}
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }

		static string Get(string key)
		{
			lock (values)
			{
				string v;
				return values.TryGetValue(key, out v) ? v : null;
			}
		}

		static void Set(string key, string value)
		{
			lock (values)
			{
				values[key] = value;
				File.WriteAllLines(file, values.Select(kv => Uri.EscapeDataString(kv.Key) + "=" + Uri.EscapeDataString(kv.Value)));
			}
		}

		internal static void Load()
		{
			lock (values)
			{
				values.Clear();
				if (!File.Exists(file)) return;
				foreach (string line in File.ReadAllLines(file))
				{
					int eq = line.IndexOf('=');
					if (eq > 0) values[Uri.UnescapeDataString(line.Substring(0, eq))] = Uri.UnescapeDataString(line.Substring(eq + 1));
				}
			}
		}
	}

	/// <summary>Facts read off the machine the player runs on.</summary>
	public static partial class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			// Derived from the machine name alone, so every machine sharing a name reports the
			// same identifier, while Unity reads an identifier of the device itself.
			get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
		}
		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
		public static string processorType { get { return RuntimeInformation.ProcessArchitecture + " x" + Environment.ProcessorCount; } }
		/// <summary>
		/// This is the memory the .NET garbage collector may use, in megabytes, which can be below
		/// the physical RAM that Unity reports.
		/// </summary>
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
		/// <summary>No renderer runs here.</summary>
		public static string graphicsDeviceName { get { return "Null Device"; } }
	}

	public struct NetworkPlayer
	{
		public string ipAddress;
	}

	public static partial class Network
	{
		/// <summary>Host side: null reads this machine's own address, "" means no network.</summary>
		public static volatile string hostAddress;

		public static NetworkPlayer player { get { return new NetworkPlayer { ipAddress = hostAddress ?? MachineAddress() }; } }

		static string MachineAddress()
		{
			var addresses = NetworkInterface.GetAllNetworkInterfaces()
				.Where(n => n.OperationalStatus == OperationalStatus.Up)
				.SelectMany(n => n.GetIPProperties().UnicastAddresses)
				.Select(a => a.Address)
				.Where(a => a.AddressFamily == AddressFamily.InterNetwork)
				.OrderBy(a => System.Net.IPAddress.IsLoopback(a));
			var first = addresses.FirstOrDefault();
			return first == null ? "" : first.ToString();
		}
	}

	public static partial class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string path)
		{
			Object asset;
			return assets.TryGetValue(path, out asset) ? asset : null;
		}
		/// <summary>Every object of that type, inactive ones too.</summary>
		public static T[] FindObjectsOfTypeAll<T>() where T : Object { return Player.FindObjects<T>(true); }
		/// <summary>Host side: an asset that Load finds under that path.</summary>
		public static void Register(string path, Object asset) { assets[path] = asset; }
	}

	public static partial class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
	}

	/// <summary>No renderer runs here, so gizmos draw nothing.</summary>
	public static partial class Gizmos
	{
		public static Matrix4x4 matrix { get; set; }
		public static Color color { get; set; }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { internal volatile bool done; }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Reads a local file at once.</summary>
	public class WWW
	{
		public readonly byte[] bytes;
		public readonly string error;
		public bool isDone { get { return true; } }
		public string text { get { return bytes == null ? null : Encoding.UTF8.GetString(bytes); } }

		public WWW(string url)
		{
			try
			{
				// Any URL that isn't a local path, an http address for one, fails here and only
				// sets error, whereas Unity's WWW fetches it over the network in the background.
				bytes = File.ReadAllBytes(url.StartsWith("file://") ? url.Substring(7) : url);
			}
			catch (Exception e)
			{
				error = e.Message;
				bytes = new byte[0];
			}
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ContextMenu : Attribute { public ContextMenu(string name) { } }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type[] types;
		public RequireComponent(Type type) { types = new[] { type }; }
		/// <summary>
		/// Unlike Unity, which also offers a form taking three types, this stub takes at most two.
		/// </summary>
		public RequireComponent(Type type, Type type2) { types = new[] { type, type2 }; }
	}
}
