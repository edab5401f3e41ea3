using System;
using System.Collections;
using UnityEngine;

public class UXViewTransition
{
	/// <summary>
	/// How many transitions are playing; input waits for none.
	/// </summary>
	public static int playing = 0;

	public Action on_finished;

	private IUXView view;
	private UXTransitionIntent intent;

	public static UXViewTransition To(IUXView view, UXTransitionIntent intent)
	{
		UXViewTransition transition = new UXViewTransition();
		transition.view = view;
		transition.intent = intent;
		return transition;
	}

	/// <summary>
	/// Hides the active view's elements that this view lacks and shows this view's, which is
	/// active at once. on_finished runs after the given seconds.
	/// </summary>
	public void Play(float seconds)
	{
		bool immediate = intent == UXTransitionIntent.Immediate;

		if (UXViewInstance.active != null)
		{
			foreach (UXViewElement element in UXViewInstance.active.view.elements)
			{
				if (element && !view.elements.Contains(element)) element.Hide(immediate);
			}
		}

		foreach (UXViewElement element in view.elements)
		{
			element.Show(immediate);
		}

		UXViewInstance.active = new UXViewInstance(view);

		++playing;
		Scheduler.StartCoroutine(Finish(seconds));
	}

	private IEnumerator Finish(float seconds)
	{
		yield return new WaitForSeconds(seconds);

		--playing;
		if (on_finished != null) on_finished();
	}
}
