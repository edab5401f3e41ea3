/*
 * Checks the control wheel built for the tracked Heart experience: spokes repeat the experience's
 * toggle sinks in order, the hub snaps to the nearest detent after a drag or slow turn, taps
 * toggle sinks and log system_on or system_off, and the opacity panel follows its sink. The wheel
 * and panel are expected to shrink after a stretch with no touch and come back on one. Turn drives
 * the pointer directly through Input and Player, rather than through host lines.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static ViewSteps;

public class WheelTests
{
	static Host Tracked() { return Run(Viewer(), "see Heart", "wait 1"); }

	/// <summary>
	/// Spokes are found by name as "Spoke 0" onward, and each label is read from its toggle
	/// control.
	/// </summary>
	static string[] Labels(int spokes) { return Enumerable.Range(0, spokes).Select(i => Scene.Get("Spoke " + i).GetComponentInChildren<WheelToggleControl>().label.text).ToArray(); }

	static float Angle(string name) { return Scene.Get(name).transform.localEulerAngles.z; }

	static float Scale(string name) { return Scene.Get(name).transform.localScale.x; }

	/// <summary>Turns the wheel by that many degrees, dragging slowly round the hub (screen 1524, 384), holding still, then letting go.</summary>
	static void Turn(float degrees)
	{
		Vector3 at = Vector3.zero;
		for (int i = 0; i <= 13; i++)
		{
			// Thirteen frames sweep linearly from angle π to π plus the requested degrees on a
			// 400-pixel circle round (1524, 384); for example, 24° reaches 12° at i = 6. At i =
			// 13, Math.Min repeats the end point, so the pointer holds still for one frame.
			double a = Math.PI + degrees * Math.PI / 180 * Math.Min(i, 12) / 12;
			at = new Vector3(1524 + 400 * (float)Math.Sin(a), 384 - 400 * (float)Math.Cos(a));
			Input.SetPointer(at, true);
			Player.Frame(1 / 30f);
		}
		// Releasing and then playing half a second lets the hub settle on its detent.
		Input.SetPointer(at, false);
		Player.Run(0.5f);
	}

	[Fact]
	public void WheelShowsTheSinksSpinsToADetentAndATapTogglesASinkAndLogsIt()
	{
		Host host = Tracked();
		// Ten spokes cycle through the five sinks twice.
		Assert.Equal(new[] { "Skin", "Flow", "Cutaway", "Arteries", "Opacity", "Skin", "Flow", "Cutaway", "Arteries", "Opacity" }, Labels(10));
		Run(host, "drag 924 384 924 600", "wait 3");
		float hub = Angle("Hub");
		Assert.InRange(hub, 1f, 359f);
		// Ten spokes make 36° detents, so the hub must rest on a multiple of 36 other than 0.
		Assert.Equal(0, Math.IEEERemainder(hub, 36), 0.01);
		// Two mirrored drags below and above the hub, the first across the angle where the pointer's bearing wraps, cancel out.
		Run(host, "drag 1324 84 1544 84", "wait 5", "drag 1324 684 1544 684", "wait 5");
		Assert.Equal(hub, Angle("Hub"), 0.01f);

		string log = Fixture.Capture(() => Run(host, "tap Spoke 0", "tap Spoke 1", "tap Spoke 2", "tap Spoke 3", "tap Spoke 4", "wait 5"));
		ToggleControlSink[] sinks = ControlBroker.instance.toggleControlSinks;
		Assert.False(sinks[0].gameObject.activeSelf);
		Assert.False(sinks[1].animation.enabled);
		// Toggling the mode sink must hide a and show b.
		Assert.False(((ModeToggleControlSink)sinks[2]).a.activeSelf);
		Assert.True(((ModeToggleControlSink)sinks[2]).b.activeSelf);
		Assert.All(((CompositeToggleControlSink)sinks[3]).sinks, s => Assert.False(s.gameObject.activeSelf));
		// With opacity on, every opacity renderer must be active.
		Assert.All(((OpacityControlSink)sinks[4]).renderers, r => Assert.True(r.gameObject.activeSelf));
		Assert.Matches("Firing Event: system_off;[^\n]*system_name, Skin;", log);
		Assert.Matches("Firing Event: system_off;[^\n]*system_name, Arteries;", log);
		Assert.Matches("Firing Event: system_on;[^\n]*system_name, Opacity;", log);
	}

	[Fact]
	public void OpacityPanelSlidesInWhileItsSinkIsOnAndItsSliderFadesTheRenderers()
	{
		Host host = Tracked();
		Assert.False(Shown("Opacity Panel"));
		Run(host, "tap Spoke 4", "wait 1");
		Assert.True(Shown("Opacity Panel"));
		Assert.Equal(Vector3.zero, Scene.Get("Opacity Panel").transform.localPosition);
		Run(host, "slide Opacity Slider 0.5");
		// Alpha is expected to be 0.15 + 0.85 × slider, so 0.5 gives 0.575.
		Assert.All(ControlBroker.instance.opacitySink.renderers, r => Assert.Equal(0.15f + 0.85f * 0.5f, r.material.color.a, 0.0001f));
		// Spoke 9 is the second Opacity spoke (9 mod 5 = 4), so tapping it turns the sink off
		// again.
		Run(host, "tap Spoke 9", "wait 1");
		Assert.False(Shown("Opacity Panel"));
		Run(host, "tap Spoke 4", "wait 1");
		// Calling Hide directly must also hide the panel.
		OpacityControl.Hide();
		Run(host, "wait 1");
		Assert.False(Shown("Opacity Panel"));
	}

	[Fact]
	public void WheelAndPanelHideAfterTheTimerWithoutATouchAndComeBackOnOne()
	{
		// At 13 s with no touch, everything is still full size; by 15 s, the hub and shelf must be
		// scaled to 0.1 and the panel hidden.
		Host host = Run(Tracked(), "tap Spoke 4", "wait 13");
		Assert.Equal(1f, Scale("Hub"));
		Assert.True(Shown("Opacity Panel"));
		Run(host, "wait 2");
		Assert.Equal(0.1f, Scale("Hub"), 0.0001f);
		Assert.Equal(0.1f, Scale("Shelf"), 0.0001f);
		Assert.False(Shown("Opacity Panel"));
		Run(host, "touch", "wait 1");
		Assert.Equal(1f, Scale("Hub"));
		Assert.Equal(1f, Scale("Shelf"));
		Assert.Equal(Vector3.zero, Scene.Get("Opacity Panel").transform.localPosition);
	}

	[Fact]
	public void SpokesRepeatTheSinksInOrderAndPastHalfADetentSnapsToTheNext()
	{
		Host host = Viewer();
		ControlBroker prefab = Scene.Get("Heart Experience").GetComponent<ControlBroker>();
		// The prefab's list is cut to three sinks before the experience is instantiated, so nine
		// spokes sit 40° apart and Spoke 2 lands at 80°.
		prefab.toggleControlSinks = prefab.toggleControlSinks.Take(3).ToArray();
		Run(host, "see Heart", "wait 1");
		Assert.Equal(new[] { "Skin", "Flow", "Cutaway", "Skin", "Flow", "Cutaway", "Skin", "Flow", "Cutaway" }, Labels(9));
		Assert.Equal(80f, Angle("Spoke 2"), 0.01f);
		Assert.False(Shown("Spoke 9"));

		// With 40° detents, +24 passes the 20° midpoint and snaps to 40; +12 gives 52 and returns
		// to 40; -24 gives 16 and snaps to 0; another -24 gives -24 and snaps to -40, read as 320.
		float[] snapped = new[] { 24f, 12f, -24f, -24f }.Select(d => { Turn(d); return Angle("Hub"); }).ToArray();
		Assert.Equal(new[] { 40f, 40f, 0f, 320f }, snapped.Select(a => (float)Math.Round(a, 2)));
	}

	[Fact]
	public void EachKindOfSinkRaisesValueChangedOnlyOnAChange()
	{
		Run(Viewer(), "see Heart");
		foreach (ToggleControlSink sink in ControlBroker.instance.toggleControlSinks)
		{
			int changes = 0;
			sink.ValueChanged += value => changes++;
			bool on = sink.Value;
			// Assigning the current value must raise no event; setting the opposite value twice
			// must raise exactly one.
			sink.Value = on;
			Assert.Equal(0, changes);
			sink.Value = !on;
			sink.Value = !on;
			Assert.Equal(!on, sink.Value);
			Assert.Equal(1, changes);
		}
	}
}
