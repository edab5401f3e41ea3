/*
 * Holds the helpers the tests share and checks the Heart experience. Play.Run wraps host lines in
 * one output capture, Until drives frames for work done on pool threads, and Sent collects
 * matching JSON from the loopback server. Every wait has a fixed cap, so a missing result fails an
 * assertion instead of hanging. The experience tests cover heart rate driving the beat animation
 * and label, saving, sharing and printing the target image, and timed material and animation
 * effects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>Host lines and bounded frame loops for the tests.</summary>
static class Play
{
	/// <summary>Runs the lines in order; returns what was printed meanwhile.</summary>
	public static string Run(this Host host, params string[] lines)
	{
		// All lines run inside a single capture, in the order given.
		return Fixture.Capture(() => { foreach (string line in lines) host.Execute(line); });
	}

	/// <summary>Frames until done, for work on pool threads (bounded).</summary>
	public static void Until(Func<bool> done)
	{
		// done is checked before each frame, so nothing runs if it already holds; the cap is 1000
		// frames of 1/30 s, about 33 s of game time, with a 2 ms sleep each to let pool threads
		// progress.
		for (int i = 0; i < 1000 && !done(); i++)
		{
			Player.Frame(1f / 30f);
			Thread.Sleep(2);
		}
	}

	/// <summary>The events holding marker that the server receives during the action, waiting (bounded) for count of them.</summary>
	public static List<string> Sent(string marker, int count, Action action)
	{
		List<string> sent = new List<string>();
		// The handler can run on the server's thread, hence the lock; an empty marker matches
		// every JSON, since Contains("") is true.
		Action<string> received = json => { lock (sent) if (json.Contains(marker)) sent.Add(json); };
		Fixture.server.Received += received;
		try
		{
			action();
			// Waits up to 100 × 50 ms = 5 s for count matches, then another 100 ms so any extra
			// match still arrives and shows up in the result.
			for (int i = 0; i < 100 && sent.Count < count; i++) Thread.Sleep(50);
			Thread.Sleep(100);
		}
		finally { Fixture.server.Received -= received; }
		// Copied under the lock because the server thread may still be adding.
		lock (sent) return sent.ToList();
	}

	public static T Find<T>(string name) where T : Component { return Scene.Get(name).GetComponent<T>(); }
}

public class ExperienceTests
{
	[Fact]
	public void HeartRateSetsBeatSpeedAndLabel()
	{
		Host host = Fixture.Start();
		host.Run("see Heart");
		AnimationState beat = Scene.Get("Heart Model").animation["beatNew"];
		UILabel label = Play.Find<UILabel>("BPM Label");
		// Before any data arrives, the beat runs at normal speed and the label is empty.
		Assert.Equal(1f, beat.speed, 4);
		Assert.Equal("", label.text);
		host.Run("send \"Heart Model\" OnDataChanged 75");
		// Speed is expected to be bpm / 112.5, so 75 gives about 0.6667.
		Assert.Equal(75 / 112.5f, beat.speed, 4);
		Assert.True(beat.enabled);
		Assert.Equal("BPM: 75", label.text);
		// A negative reading must restore speed 1 while the label keeps the last valid value.
		host.Run("send \"Heart Model\" OnDataChanged -1");
		Assert.Equal(1f, beat.speed, 4);
		Assert.Equal("BPM: 75", label.text);
	}

	[Fact]
	public void TargetImageIsSavedSharedAndPrinted()
	{
		Host host = Fixture.Start();
		host.Run("see Heart");
		UIButton save = Play.Find<UIButton>("Save Button"), email = Play.Find<UIButton>("Email Button");
		string log = null;
		// The empty marker counts every event; four are awaited.
		List<string> sent = Play.Sent("", 4, () => log = Fixture.Capture(() =>
		{
			host.Execute("tap \"Save Button\"");
			// Save must disable itself at once and re-enable when the save is done, which Until
			// waits for.
			Assert.False(save.isEnabled);
			Play.Until(() => save.isEnabled);
			Assert.True(save.isEnabled);
			host.Execute("tap \"Email Button\"");
			Play.Until(() => email.isEnabled);
			Assert.True(email.isEnabled);
			host.Execute("tap \"Print Button\"");
			Player.Run(6);
		}));
		// The image from streaming assets is the reference for both the gallery copy under the
		// broker's album and the shared cache copy.
		byte[] image = File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Heart.png"));
		string shared = Path.Combine(AndroidShare.GetCacheStoragePath(), "Heart.png");
		string album = Play.Find<TargetBroker>("Heart Experience(Clone)").galleryAlbum;
		Assert.Equal(image, File.ReadAllBytes(Path.Combine(AndroidShare.GetPictureStoragePath(), album, "Heart.png")));
		Assert.Equal(image, File.ReadAllBytes(shared));
		Assert.Contains("Toast: Target saved to Gallery!", log);
		Assert.Contains("Share: " + shared + " (Share target)", log);
		foreach (string button in new[] { "Save", "Email", "Print" })
			Assert.Contains(sent, json => json.StartsWith("{\"event\":\"menu_button_pressed\"") && json.Contains("\"button_name\":\"" + button + "\""));
	}

	[Fact]
	public void EffectsAnimateTheExperience()
	{
		Host host = Fixture.Start();
		host.Run("see Heart");
		Transform experience = Scene.Get("Heart Experience(Clone)").transform;
		Func<string, Renderer> renderer = name => experience.FindChild(name).renderer;
		Func<float> offset = () => renderer("Flow Lines").sharedMaterial.GetTextureOffset("_MainTex").x;
		Func<float> amount = () => renderer("Dissolve").sharedMaterial.GetFloat("_Amount");
		// Starting values are taken so the checks after one second measure change rather than
		// absolute values.
		float offset0 = offset(), amount0 = amount();
		Assert.Equal("skin", renderer("Skin Swap").sharedMaterial.name);
		host.Run("wait 1");
		Assert.Equal("skin dissolved", renderer("Skin Swap").sharedMaterial.name);
		// One second must move the flow texture offset by about 1 and raise the dissolve amount by
		// about 0.1.
		Assert.InRange(offset() - offset0, 0.95f, 1.1f);
		Assert.InRange(amount() - amount0, 0.095f, 0.11f);
		// Sent here only runs the 14.5 s wait with a bound; its result is not checked. By 15.5 s
		// in total, the amount must be back below 0.09.
		Play.Sent("target_acquired", 1, () => host.Run("wait 14.5"));
		Assert.InRange(amount(), 0f, 0.09f);

		Assert.Equal(5f, experience.FindChild("Blood Flow").animation["flow"].speed);
		Assert.Equal(3.5f, experience.FindChild("Valves").animation["valves"].speed);
		UIWidget row = experience.FindChild("Info Table").FindChild("Info Row").GetComponent<UIWidget>();
		Assert.Equal(new[] { 180, 80 }, new[] { row.width, row.height });
		GameObject card = experience.FindChild("Info Card").gameObject;
		Assert.False(card.activeSelf);
		// Tapping the Info Button must show the card; the two sound clicks must print their
		// PlaySound lines with their volumes.
		string sounds = host.Run("tap \"Info Button\"", "send \"Sound Button\" OnClick1", "send \"Sound Button\" OnClick2");
		Assert.True(card.activeInHierarchy);
		Assert.Contains("PlaySound click volume 1 pitch 1", sounds);
		Assert.Contains("PlaySound chime volume 0.5 pitch 1", sounds);
	}
}
