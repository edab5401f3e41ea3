/*
 * Gives the view, tracking and wheel tests shared steps, and checks navigation between views. A
 * first launch on a data folder shows the splash, then the intro, while a second start on the same
 * folder goes straight to the Viewer. Further tests cover skipping, the swipe or tapped menu, and
 * the back stack, where an open menu takes the first back.
 */
using UnityEngine;
using Xunit;
using static ViewSteps;

/// <summary>Host lines and scene checks shared by the view, tracking and wheel tests.</summary>
static class ViewSteps
{
	/// <summary>
	/// Unlike Play.Run, nothing is captured, and the host is returned so calls can chain.
	/// </summary>
	public static Host Run(Host host, params string[] lines)
	{
		foreach (string line in lines) host.Execute(line);
		return host;
	}

	public static bool Shown(string name) { return Scene.Get(name).activeInHierarchy; }

	/// <summary>A first launch, skipped to the Viewer.</summary>
	public static Host Viewer() { return Run(Fixture.Start(), "tap Skip Button", "wait 1.5"); }
}

public class ViewTests
{
	[Fact]
	public void FirstLaunchShowsStartupThenIntroAndALaterLaunchTheViewer()
	{
		// The folder is kept so a second start can reuse it as a later launch.
		string data = Fixture.NewDataFolder();
		Host host = Fixture.Start(data);
		Assert.True(Shown("Splash") && Shown("Intro Text"));
		Run(host, "wait 1");
		Assert.False(Shown("Splash") || Shown("Menu Button"));
		Assert.True(Shown("Intro Text") && Shown("Skip Button"));

		// The same folder makes this start a later launch, so the Viewer comes up directly.
		Run(Fixture.Start(data), "wait 1");
		Assert.True(Shown("Menu Button"));
		Assert.False(Shown("Intro Text") || Shown("Splash"));
	}

	[Fact]
	public void SkipGoesToTheViewerAndBackReturnsToThePreviousView()
	{
		Host host = Run(Fixture.Start(), "wait 1", "tap Skip Button", "wait 1");
		Assert.True(Shown("Menu Button"));
		Assert.False(Shown("Intro Text"));
		// "tap 0 Intro" taps the first menu entry, which is Intro.
		Run(host, "tap Menu Button", "tap 0 Intro", "wait 1");
		Assert.True(Shown("Intro Text"));
		Assert.False(Shown("Menu Button") || Shown("Menu Panel"));
		Run(host, "back", "wait 1");
		Assert.True(Shown("Menu Button"));
		Assert.False(Shown("Intro Text"));
	}

	[Fact]
	public void MenuOpensOverTheViewListsTheOtherEntriesNavigatesAndCloses()
	{
		Host host = Viewer();
		string opened = Fixture.Capture(() => Run(host, "swipe Swipe Area right", "wait 1"));
		Assert.Contains("PlaySound menu volume 1 pitch 1", opened);
		Assert.True(Shown("Menu Panel") && Shown("Menu Button"));
		Transform items = Scene.Get("Menu Items").transform;
		// While the Viewer is open, the menu lists only the other view, so there is exactly one
		// entry.
		Assert.Equal(1, items.childCount);
		Assert.Equal("Intro", items.GetChild(0).GetComponent<NavigationMenuItem>().label.text);

		Run(host, "swipe Menu Panel left", "wait 1");
		Assert.False(Shown("Menu Panel"));
		Run(host, "tap Menu Button", "wait 1");
		Assert.True(Shown("Menu Panel"));
		Run(host, "back", "wait 1");
		Assert.False(Shown("Menu Panel"));
		Assert.True(Shown("Menu Button"));

		string log = Fixture.Capture(() => Run(host, "tap Menu Button", "tap 0 Intro", "wait 5"));
		Assert.Matches("Firing Event: menu_button_pressed;[^\n]*button_name, Intro", log);
		Assert.True(Shown("Intro Text"));
	}

	[Fact]
	public void BackPopsOneViewAtATimeAndTheOpenMenuTakesItFirst()
	{
		Host host = Run(Viewer(), "tap Menu Button", "tap 0 Intro", "wait 1", "tap Skip Button", "wait 1");
		UXViewInstance active = UXViewInstance.active;
		// Navigating to the view already shown must keep the same active instance.
		NavigationController.Navigate("Viewer");
		Assert.Same(active, UXViewInstance.active);

		// The first back only closes the menu; the intro must not come back yet.
		Run(host, "tap Menu Button", "wait 1", "back", "wait 1");
		Assert.False(Shown("Menu Panel") || Shown("Intro Text"));
		Run(host, "back", "wait 1");
		Assert.True(Shown("Intro Text"));
		Run(host, "back", "wait 1");
		Assert.True(Shown("Menu Button"));
		// At the bottom of the stack, back leaves the Viewer in place.
		Run(host, "back", "wait 1");
		Assert.True(Shown("Menu Button"));
		Assert.False(Shown("Intro Text"));
	}
}
