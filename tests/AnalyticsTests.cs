using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

public class AnalyticsTests
{
	/// <summary>A wrapper over a new manager with a debug implementation of its default interfaces and a Mixpanel one.</summary>
	static AnalyticsWrapper Wrapper(AnalyticInterface mixpanel, MixpanelSerializer serializer)
	{
		// Started first so the new manager's GameObject lands in the freshly built scene with
		// reset statics.
		Fixture.Start();
		AnalyticsManager manager = new GameObject("Analytics").AddComponent<AnalyticsManager>();
		new AnalyticsDebugImplementationData().Create(manager);
		new MixpanelImplementationData(mixpanel, "token", serializer).Create(manager);
		return new AnalyticsWrapper(manager, "", "", "1", "tester", "os", () => 0, () => Vector2.zero, () => "127.0.0.1");
	}

	[Fact]
	public void EventsWaitForAnAddressThenReachDebugLogAndServerInOrder()
	{
		Fixture.Start();
		// With an empty host address, both events below must stay out of the output for six
		// seconds of play.
		Network.hostAddress = "";
		try
		{
			string waiting = Fixture.Capture(() =>
			{
				ApplicationManager.analyticsWrapper.LogButtonPressed("First", "job16");
				ApplicationManager.analyticsWrapper.LogButtonPressed("Second", "job16");
				Player.Run(6);
			});
			Assert.DoesNotContain("job16", waiting);
			// Once an address is known, the held events are expected to go out carrying it, which
			// the capture below checks.
			Network.hostAddress = "127.0.0.2";
			int asked = 0;
			// A wrapper with no manager and an address delegate that counts its calls and always
			// answers empty, so every lookup fails.
			AnalyticsWrapper noAddress = new AnalyticsWrapper(null, "", "", "1", "tester", "os", () => 0, () => Vector2.zero, () => { Interlocked.Increment(ref asked); return ""; });
			for (int i = 0; i < 3; i++) noAddress.LogButtonPressed("Waiting", "job16");
			// The 5.5-second pause must cover exactly one retry: three lookups for three events
			// plus one retry gives 4.
			Thread.Sleep(5500);
			// One look per event, then one retry for all of them.
			Assert.Equal(4, asked);
			string log = null;
			// Waits for the two held events at the server while six more seconds of play run,
			// capturing the debug log meanwhile.
			List<string> sent = Play.Sent("\"job16\"", 2, () => log = Fixture.Capture(() => Player.Run(6)));
			// Rebuilds each expected debug line from the sent JSON: "Firing Event: " + event, then
			// "; name, value" for every property except token, then a newline; for example, event
			// job16 with button_name First gives "Firing Event: job16; button_name, First..." and
			// so on.
			string[] lines = new[] { "First", "Second" }.Select(name =>
			{
				JsonElement e = JsonDocument.Parse(sent.Single(json => json.Contains("\"" + name + "\""))).RootElement;
				return "Firing Event: " + e.GetProperty("event").GetString() + string.Concat(e.GetProperty("properties").EnumerateObject()
					.Where(p => p.Name != "token").Select(p => "; " + p.Name + ", " + p.Value.GetString())) + "\n";
			}).ToArray();
			// The trailing ";" requires ip_address to sit before at least one more property, not
			// at the end of the line.
			Assert.All(lines, line => Assert.Contains("; ip_address, 127.0.0.2;", line));
			// The first line's index must fall between 0 and the second's, so both lines are
			// present and First was logged before Second.
			Assert.InRange(log.IndexOf(lines[0]), 0, log.IndexOf(lines[1]));
		}
		finally { Network.hostAddress = null; }
	}

	[Fact]
	public void EachImplementationGetsOnlyItsInterfacesAndTargetEventsAreTargetAnalytics()
	{
		// Mixpanel here takes only target events, and the serializer writes the whole property
		// dictionary as JSON.
		AnalyticsWrapper wrapper = Wrapper(AnalyticInterface.TargetAnalytics, data => JsonSerializer.Serialize(data));
		string log = null;
		List<string> sent = Play.Sent("tester", 2, () => log = Fixture.Capture(() =>
		{
			wrapper.LogButtonPressed("Save", "menu_button_pressed");
			wrapper.LogExperienceStarted(new AnalyticsDefaultExperienceParameters("1", "e", "t", "n", "u", "1", "Heart", "p", "f"), "c", "no");
			wrapper.LogError(new AnalyticsDefaultErrorParameters("7", "boom"));
			wrapper.LogTargetAcquired(new AnalyticsDefaultTargetParameters("1", "Heart", "p", "f"));
			wrapper.LogTargetLost(new AnalyticsDefaultTargetParameters("1", "Never Seen", "p", "f"));
			Player.Run(6);
		}));
		// Of the five calls, the debug implementation must log exactly one: the error.
		Assert.Single(Regex.Matches(log, "Firing Event"));
		Assert.Contains("Firing Event: error;", log);
		Assert.Equal(new[] { "target_acquired", "target_lost" }, sent.Select(json => JsonDocument.Parse(json).RootElement.GetProperty("event").GetString()).OrderBy(n => n));
		// A loss with no earlier acquisition of that target must report a duration of "0".
		Assert.Contains(sent, json => json.Contains("\"target_id\":\"Never Seen\"") && json.Contains("\"duration\":\"0\""));
	}

	[Fact]
	public void MixpanelRequestIsStandardBase64ForEveryRemainder()
	{
		// The serializer keeps only button_name, so each JSON's length is 37 plus the name's
		// length.
		AnalyticsWrapper wrapper = Wrapper(AnalyticInterface.ApplicationAnalytics, data => "{\"b\":\"" + data["button_name"] + "\"}");
		// Lengths 4, 5 and 6 give JSON lengths 41, 42 and 43, and remainders mod 3 of 2, 0 and 1,
		// which covers each base64 padding case.
		string[] names = { "a>>>", "ab>>>", "abc>>>" };
		List<string> sent = Play.Sent("\"b64\"", 3, () =>
		{
			foreach (string name in names) wrapper.LogButtonPressed(name, "b64");
			Player.Run(6);
		});
		string[] json = names.Select(name => "{\"event\":\"b64\",\"properties\":{\"b\":\"" + name + "\"}}").ToArray();
		Assert.Equal(new[] { 0, 1, 2 }, json.Select(j => j.Length % 3).OrderBy(r => r));
		// The server must receive exactly these texts, so the encoding has to round-trip for every
		// remainder.
		Assert.Equal(json.OrderBy(j => j), sent.OrderBy(j => j));
	}

	[Fact]
	public void FabricRunsTheBackgroundPartOffTheMainThreadAndTheForegroundPartOnIt()
	{
		Fixture.Start();
		// The test thread's id is recorded first, so the foreground part can be compared with it
		// later.
		int main = Environment.CurrentManagedThreadId, background = 0, foreground = 0;
		IEnumerator Work()
		{
			yield return new FabricRunInBackground();
			background = Environment.CurrentManagedThreadId;
			yield return new FabricRunInForeground();
			foreground = Environment.CurrentManagedThreadId;
		}
		Fabric.Run(Work());
		// The foreground part is expected to resume only on a frame, so frames are driven on this
		// thread; the loop is capped at 1000.
		Play.Until(() => foreground != 0);
		Assert.NotEqual(0, background);
		Assert.NotEqual(main, background);
		Assert.Equal(main, foreground);
	}

	[Fact]
	public void SchedulerRunsCoroutinesAndRelaysPause()
	{
		Host host = Fixture.Start();
		bool done = false;
		List<bool> pauses = new List<bool>();
		IEnumerator Wait()
		{
			yield return new WaitForSeconds(1);
			done = true;
		}
		Scheduler.StartCoroutine(Wait());
		Scheduler.OnApplicationPause += pauses.Add;
		// Half of the one-second wait has passed, so the coroutine must not have finished yet.
		host.Run("wait 0.5");
		Assert.False(done);
		// The pause and resume sit between the two halves, and the relayed values must arrive as
		// true, then false.
		host.Run("pause", "resume", "wait 0.5");
		Assert.True(done);
		Assert.Equal(new[] { true, false }, pauses);
	}
}
