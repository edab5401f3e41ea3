/*
 * Checks what the app sets up at start: intro page carets and the skip label, the language popup,
 * the HD or SD atlas choice by screen height, the version label and log line, and the AR scene's
 * reaction to the SDK's init result. MenuOpen brings a fresh start to the point where the menu is
 * open. The AR test sets the stub's DeviceInitError before Fixture.Start and resets it afterwards,
 * so later tests see success.
 */
using UnityEngine;
using Xunit;

public class SetupTests
{
	/// <summary>
	/// A fresh start, two seconds of intro, a skip, time for the transition, then the menu opened
	/// and given a second to appear.
	/// </summary>
	static Host MenuOpen()
	{
		Host host = Fixture.Start();
		host.Run("wait 2", "tap \"Skip Button\"", "wait 1.5", "tap \"Menu Button\"", "wait 1");
		return host;
	}

	[Fact]
	public void IntroPageIndicatorShowsCaretsAndSkipLabelByPage()
	{
		Host host = Fixture.Start();
		host.Run("wait 2");
		UIWidget left = Play.Find<UIWidget>("Caret Left"), right = Play.Find<UIWidget>("Caret Right");
		UILabel skip = Play.Find<UILabel>("Skip Button");
		// Before any page message arrives, both carets are hidden and the label reads Skip.
		Assert.Equal(new[] { 0f, 0f }, new[] { left.alpha, right.alpha });
		Assert.Equal("Skip", skip.text);
		foreach ((int page, float l, float r, string text) in new[] { (0, 0f, 1f, "Skip"), (1, 1f, 1f, "Skip"), (2, 1f, 0f, "Start") })
		{
			// The page count sits in the high 16 bits and the page in the low ones; for example,
			// page 2 gives 3 << 16 | 2 = 196610. The left caret must hide on the first page, the
			// right one on the last, and the label must read Start on the last page.
			int packed = 3 << 16 | page;
			host.Run("send \"Intro Carets\" OnSetPageIndicator " + packed, "send \"Skip Button\" OnSetPageIndicator " + packed, "wait 0.5");
			Assert.Equal(new[] { l, r }, new[] { left.alpha, right.alpha });
			Assert.Equal(text, skip.text);
		}
	}

	[Fact]
	public void LanguagePopupChangesTheLanguage()
	{
		Host host = MenuOpen();
		UIPopupList popup = Play.Find<UIPopupList>("Language Popup");
		Assert.Equal(new[] { "English", "Deutsch" }, popup.items);
		Assert.Equal("English", popup.value);
		host.Run("pick \"Language Popup\" Deutsch");
		Assert.Equal("Deutsch", Localization.instance.currentLanguage);
	}

	[Fact]
	public void AtlasLoaderPicksHdOrSdByScreenHeight()
	{
		Fixture.Start();
		UIAtlas atlas = Play.Find<UIAtlas>("Atlas");
		Assert.Equal("Atlas-sd", atlas.replacement.name);
		// Scene.Build starts at 768 rows, so the cutoff is checked with a second loader at 800.
		Player.SetScreen(1280, 800);
		GameObject go = new GameObject("Loader");
		// The GameObject is inactive so its atlases are assigned before the loader wakes, which
		// happens only when SetActive(true) runs.
		go.SetActive(false);
		go.AddComponent<AtlasLoader>().atlases = new[] { atlas };
		go.SetActive(true);
		Assert.Equal("Atlas-hd", atlas.replacement.name);
	}

	[Fact]
	public void VersionLabelAndLogLine()
	{
		string log = Fixture.Capture(() => MenuOpen());
		// The log line must end in a newline directly after the build time.
		Assert.Contains("Version " + AppVersion.versionFull + " built on " + AppVersion.buildTime + "\n", log);
		Assert.Equal("v" + AppVersion.version, Play.Find<UILabel>("Version Label").text);
	}

	[Fact]
	public void ArSetupTurnsOffPlaneAndWordOrClearsToSolidOnInitError()
	{
		foreach (bool error in new[] { false, true })
		{
			// The first pass runs with success and the second with a camera-access error; the
			// finally block restores success for later tests.
			QCARUnity.DeviceInitError = error ? QCARUnity.InitError.INIT_NO_CAMERA_ACCESS : QCARUnity.InitError.INIT_SUCCESS;
			try
			{
				Fixture.Start();
				Assert.NotNull(Play.Find<ImageTargetBehaviour>("Heart"));
				Assert.NotNull(Play.Find<MaskOutBehaviour>("Mask"));
				Assert.NotNull(Play.Find<TurnOffBehaviour>("Backdrop"));
				// On error, the camera clears to a solid color and the mask uses the occluder
				// material; on success, it clears to the skybox and keeps the mask material.
				Assert.Equal(error ? CameraClearFlags.SolidColor : CameraClearFlags.Skybox, Play.Find<Camera>("AR Camera").clearFlags);
				Assert.Equal(error ? "occluder" : "mask", Play.Find<Renderer>("Mask").sharedMaterial.name);
				// The Backdrop mesh components and the Word renderer and its Text child must
				// survive only when init failed; on success, they are removed.
				Assert.Equal(error, Play.Find<MeshRenderer>("Backdrop") != null);
				Assert.Equal(error, Play.Find<MeshFilter>("Backdrop") != null);
				Assert.Equal(error, Play.Find<MeshRenderer>("Word") != null);
				Assert.Equal(error, Scene.Get("Word").transform.FindChild("Text") != null);
			}
			finally { QCARUnity.DeviceInitError = QCARUnity.InitError.INIT_SUCCESS; }
		}
	}
}
