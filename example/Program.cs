// The start: plays the Unity player's part, one host event a line from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;

public class Host
{
	const float Step = 1f / 30f;
	static readonly string[] ObjectCommands = { "see", "lose", "tap", "swipe", "send", "slide", "pick" };
	readonly TextWriter output;

	public Host(TextWriter output) { this.output = output; }

	/// <summary>Runs one line and then a frame; false on quit.</summary>
	public bool Execute(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#")) return true;
		output.WriteLine("> " + line);
		List<string> a = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToList();
		string command = a[0];
		a.RemoveAt(0);
		try
		{
			switch (command)
			{
				case "quit": return false;
				case "look": Look(); return true;
				case "wait":
					// Frames take a little real time, so background work (pool threads, requests) can land meanwhile.
					for (float left = Num(a[0]); left > 1e-4f; left -= Step)
					{
						Player.Run(Math.Min(Step, left));
						Thread.Sleep(1);
					}
					return true;
				case "pause": case "resume": Player.Pause(command == "pause"); break;
				case "touch":
					Input.SetTouchCount(1);
					Player.Frame(Step);
					Input.SetTouchCount(0);
					break;
				case "back": Input.PressKey(KeyCode.Escape); break;
				case "drag": Pointer(new Vector3(Num(a[0]), Num(a[1])), new Vector3(Num(a[2]), Num(a[3]))); break;
				default:
					int kind = Array.IndexOf(ObjectCommands, command);
					if (kind < 0) return Report("unknown command: " + command);
					GameObject go = Take(a, kind >= 3 ? 1 : 0);
					if (go == null) return Report("unknown object: " + string.Join(" ", a));
					if (!go.activeInHierarchy && kind >= 2) return Report("inactive object: " + go.name);
					OnObject(command, go, a);
					break;
			}
		}
		catch (Exception e) when (e is FormatException || e is ArgumentException)
		{
			return Report("bad arguments: " + line);
		}
		Player.Frame(Step);
		return true;
	}

	void OnObject(string command, GameObject go, List<string> a)
	{
		switch (command)
		{
			case "see": case "lose":
				TrackableBehaviour target = go.GetComponent<TrackableBehaviour>();
				if (target == null) { Report("not a target: " + go.name); return; }
				target.OnTrackerUpdate(command == "see" ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND);
				return;
			case "tap":
				// NGUI delivers a tap to the collider under it: this object's, else the first below it.
				Collider hit = go.collider ? go.collider : go.GetComponentInChildren<Collider>();
				(hit ? hit.gameObject : go).SendMessage("OnClick");
				return;
			case "swipe":
				if (a[0] != "left" && a[0] != "right") throw new FormatException();
				Camera cam = NGUITools.FindCameraForLayer(go.layer);
				Vector3 p = cam.WorldToScreenPoint(go.transform.position);
				p.z = 0;
				Pointer(p, p + new Vector3(a[0] == "left" ? -200 : 200, 0));
				return;
			case "send":
				if (a.Count < 2) { go.SendMessage(a[0]); return; }
				// As int when it parses, unless the receiver takes a string (as the accessory sends).
				int n;
				bool text = go.GetComponents<MonoBehaviour>().Any(b => b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Any(m => m.Name == a[0] && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(string)));
				go.SendMessage(a[0], !text && int.TryParse(a[1], out n) ? n : (object)a[1]);
				return;
			case "slide":
				UISlider slider = go.GetComponent<UISlider>();
				if (slider == null) { Report("not a slider: " + go.name); return; }
				slider.value = Num(a[0]);
				return;
			default:
				UIPopupList popup = go.GetComponent<UIPopupList>();
				if (popup == null) { Report("not a popup list: " + go.name); return; }
				popup.value = string.Join(" ", a);
				return;
		}
	}

	/// <summary>The longest run of leading words that names an object, keeping `keep` words for the arguments.</summary>
	static GameObject Take(List<string> a, int keep)
	{
		for (int n = a.Count - keep; n > 0; n--)
		{
			GameObject go = Scene.Get(string.Join(" ", a.Take(n)));
			if (go == null) continue;
			a.RemoveRange(0, n);
			return go;
		}
		return null;
	}

	/// <summary>Presses at from, moves to to over a few frames; the release lands in the next frame.</summary>
	static void Pointer(Vector3 from, Vector3 to)
	{
		for (int i = 0; i <= 4; i++)
		{
			Input.SetPointer(Vector3.Lerp(from, to, i / 4f), true);
			Player.Frame(Step);
		}
		Input.SetPointer(to, false);
	}

	bool Report(string message)
	{
		output.WriteLine(message);
		return true;
	}

	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	static string F(float f) { return f.ToString("0.##", CultureInfo.InvariantCulture); }

	void Look()
	{
		foreach (Transform t in Resources.FindObjectsOfTypeAll<Transform>().Where(t => t.parent == null)) Look(t, "");
	}

	void Look(Transform t, string indent)
	{
		GameObject go = t.gameObject;
		if (!go.activeInHierarchy || (go.hideFlags & HideFlags.HideInHierarchy) != 0) return;
		float angle = t.localEulerAngles.z;
		output.WriteLine(indent + t.name + (Mathf.Abs(angle) > 0.01f ? "  angle " + F(angle) : "") + string.Concat(go.GetComponents<Component>().Select(State).Where(s => s != null).Select(s => "  " + s)));
		foreach (Transform child in t) Look(child, indent + "  ");
	}

	static string State(Component c)
	{
		switch (c)
		{
			case UIWidget w: return (w is UILabel ? "\"" + ((UILabel)w).text + "\" " : "") + "alpha " + F(w.alpha)
				+ (w.width != 100 || w.height != 100 ? " size " + w.width + "x" + w.height : "");
			case Renderer r: return (r.enabled ? "shown" : "hidden") + string.Concat(r.sharedMaterials.Select(m => " " + Describe(m)));
			case Collider col: return col.enabled ? null : "collider off";
			case Animation an: return (an.enabled ? "" : "animation off ") + string.Join(" ", an.Cast<AnimationState>()
				.Select(s => s.name + (s.enabled ? " playing" : "") + " speed " + F(s.speed)));
			case ToggleControlSink s: return "sink " + s.Label + " " + (s.Value ? "on" : "off");
			case Camera cam: return "camera " + cam.clearFlags;
			case TrackableBehaviour tb: return "status " + tb.CurrentStatus;
			case UISlider sl: return "slider " + F(sl.value);
			case UIPopupList p: return "popup " + p.value;
			case Localization loc: return "language " + loc.currentLanguage;
			case UIAtlas atlas: return atlas.replacement ? "replacement " + atlas.replacement.name : null;
			case UIButton b: return b.isEnabled ? null : "disabled";
			case TweenPosition tp: return "at (" + F(tp.transform.localPosition.x) + ", " + F(tp.transform.localPosition.y) + ")";
			case TweenScale ts: return "scale " + F(ts.transform.localScale.x);
		}
		return null;
	}

	static string Describe(Material m)
	{
		if (m == null) return "none";
		Vector2 uv = m.GetTextureOffset("_MainTex");
		return m.name + " alpha " + F(m.color.a) + (m.GetFloat("_Amount") != 0 ? " amount " + F(m.GetFloat("_Amount")) : "")
			+ (uv != Vector2.zero ? " uv (" + F(uv.x) + ", " + F(uv.y) + ")" : "");
	}

	static void Main(string[] args)
	{
		string data = Path.Combine(Directory.GetCurrentDirectory(), "player-data");
		for (int i = 0; i < args.Length; i += 2)
		{
			if (i + 1 < args.Length && args[i] == "--data") data = args[i + 1];
			else if (i + 1 < args.Length && args[i] == "--init-error" && Enum.TryParse(args[i + 1], true, out QCARUnity.InitError error)) QCARUnity.DeviceInitError = error;
			else
			{
				Console.Error.WriteLine("usage: example [--data DIR] [--init-error NAME]");
				Environment.Exit(2);
			}
		}
		Environment.SetEnvironmentVariable("http_proxy", new AnalyticsServer().Start());
		Scene.Build(data);
		Host host = new Host(Console.Out);
		string line;
		while ((line = Console.ReadLine()) != null && host.Execute(line)) { }
		Thread.Sleep(1000); // lets requests already sent reach the analytics server

	}
}
