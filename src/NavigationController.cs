/*
 * Manages moves between named views and the overlay menu through static state. Navigate stores the
 * view it leaves as a back-button command, then moves forward. ShowMenu merges the Menu view into
 * the active view, remembers that view for HideMenu and points the back button at HideMenu. Any
 * navigation clears the menu flag and the back override, so leaving through a menu item closes the
 * menu without a separate hide.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class NavigationEntry
{
	public string view;
	public string label;
	public string icon;
}

public class NavigationController : PinnedMonoBehaviour<NavigationController>
{
    [SerializeField]
    private AudioClip menuSoundClip;
    [SerializeField]
    private float menuSoundVolume = 1.0f;
    [SerializeField]
    private float menuSoundPitch = 1.0f;

    [SerializeField]
	private List<NavigationEntry> _entries;
	public static List<NavigationEntry> entries { get { return instance._entries; } }

	public static bool menu_active = false;
    public static IUXView menu_last_active_view;

	public static string current_view;

	private static void InternalNavigate(string view, Action on_finished)
	{
		menu_active = false;

		AndroidBackButtonHandler.SetOverride(null);

		UXViewTransition transition = UXViewTransition.To(UXViewUtil.Load(view), UXTransitionIntent.Forward);
		transition.on_finished = on_finished;
		transition.Play(1);

		current_view = view;
	}

	public static void Navigate(string view) {
		// Navigating to the current view does nothing and pushes no back command.
		if (view == current_view) { return; }

		if (!string.IsNullOrEmpty(current_view))
		{
			// Copied into a local so the back command returns to this view after current_view
			// changes; e.g. going to A and then B pushes a command that navigates back to A.
			string last_view = current_view;
			AndroidBackButtonHandler.PushCommand(delegate(Action on_complete) {
				InternalNavigate(last_view, on_complete);
			});
		}

		InternalNavigate(view, null);
	}

	public static bool IsMenuActive() { return menu_active; }

	public static void ShowMenu() {
		if (menu_active) { return; }
		menu_active = true;

		menu_last_active_view = UXViewInstance.active.view;
		IUXView menu_view = UXViewUtil.Merge(menu_last_active_view, UXViewUtil.Load("Menu"));

		UXViewTransition transition = UXViewTransition.To(menu_view, UXTransitionIntent.Forward);
		transition.Play(1);

        NGUITools.PlaySound(instance.menuSoundClip, instance.menuSoundVolume, instance.menuSoundPitch);

		AndroidBackButtonHandler.SetOverride(HideMenu);
	}

	public static void HideMenu() {
		if (!menu_active) { return; }
		menu_active = false;


		UXViewTransition transition = UXViewTransition.To(menu_last_active_view, UXTransitionIntent.Forward);
        transition.Play(1);

        NGUITools.PlaySound(instance.menuSoundClip, instance.menuSoundVolume, instance.menuSoundPitch);

        AndroidBackButtonHandler.SetOverride(null);
    }

	public static void ToggleMenu() {
		if (!menu_active)
		{
			ShowMenu();
		}
		else
		{
			HideMenu();
		}
	}
}
