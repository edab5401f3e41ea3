/*
 * Checks how tracking events drive the scene: finding the Heart target shows its experience under
 * the target, counts acquisitions in PlayerPrefs and moves the reticle's arm, and losing it hides
 * and fades them back. The second test follows the reticle's private mode, read by reflection,
 * through its timed states. Viewer and Run come from ViewSteps.
 */
using System.Reflection;
using UnityEngine;
using Xunit;
using static ViewSteps;

public class TrackingTests
{
	static Transform Arm { get { return Scene.Get("L7 Left").transform; } }

	static float Alpha { get { return Scene.Get("L7 Left").GetComponent<UIWidget>().alpha; } }

	static string Mode()
	{
		TargetReticle reticle = Scene.Get("Reticle").GetComponent<TargetReticle>();
		// Reads the private field mode and uses its name; this breaks if the field is renamed or
		// made static.
		return typeof(TargetReticle).GetField("mode", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(reticle).ToString();
	}

	[Fact]
	public void TargetShowsTheExperienceCountsAcquisitionsAndMovesTheReticle()
	{
		Host host = Viewer();
		Assert.Equal(1f, Alpha);
		// Before any target, the arm rests at x = -392 and is fully opaque.
		Assert.Equal(-392f, Arm.localPosition.x, 0.01f);
		Run(host, "see Heart", "wait 1");
		GameObject experience = Scene.Get("Heart Experience(Clone)");
		Assert.True(experience.activeInHierarchy);
		Assert.Same(Scene.Get("Heart").transform, experience.transform.parent);
		Assert.Equal(new Vector2(-1512, -434), (Vector2)Arm.localPosition);
		// The first sighting sets the persisted counter to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("TargetAcquisitionCounter"));

		// After a loss and 1.1 s, the experience is hidden, the widget fades and the arm is back
		// at -392.
		Run(host, "lose Heart", "wait 1.1");
		Assert.False(experience.activeInHierarchy);
		Assert.True(Alpha < 1f);
		Assert.Equal(-392f, Arm.localPosition.x, 0.01f);
		// Another sighting after a further second raises the counter to 2.
		Run(host, "wait 1", "see Heart");
		Assert.True(experience.activeInHierarchy);
		Assert.Equal(2, PlayerPrefs.GetInt("TargetAcquisitionCounter"));

		Renderer plane = Scene.Get("Plane Model").renderer;
		Run(host, "see Plane");
		Assert.True(plane.enabled && plane.GetComponent<Collider>().enabled && Scene.Get("Mask").renderer.enabled);
		Run(host, "lose Plane");
		Assert.False(plane.enabled || plane.GetComponent<Collider>().enabled || Scene.Get("Mask").renderer.enabled);
	}

	[Fact]
	public void ReticleLeavesOnAFindIgnoresALossWithinASecondAndReturnsAfterALossWhileLeaving()
	{
		Host host = Viewer();
		Assert.Equal("Acquire", Mode());
		Run(host, "see Heart");
		Assert.Equal("LeaveAcquire", Mode());
		Run(host, "wait 1");
		Assert.Equal("LeftAcquire", Mode());

		// A loss lasting only 0.5 s before the next sighting must leave the mode, alpha and arm as
		// they were.
		Run(host, "lose Heart", "wait 0.5", "see Heart");
		Assert.Equal("LeftAcquire", Mode());
		Assert.Equal(1f, Alpha);
		Assert.Equal(-1512f, Arm.localPosition.x, 0.01f);

		// After a long loss, a sighting starts leaving again; a loss 0.2 s into that must turn it
		// back to entering within 0.4 s, and to Acquire after one more second.
		Run(host, "lose Heart", "wait 2.5", "see Heart", "wait 0.2", "lose Heart");
		Assert.Equal("LeaveAcquire", Mode());
		Run(host, "wait 0.4");
		Assert.Equal("EnterAcquire", Mode());
		Run(host, "wait 1");
		Assert.Equal("Acquire", Mode());
		Assert.Equal(1f, Alpha);
		Assert.Equal(new Vector2(-392, -264), (Vector2)Arm.localPosition);
	}
}
