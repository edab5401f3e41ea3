/*
 * Hides the UI after timer seconds without touches and shows it again on the next touch,
 * signalling both through the static on_show_ui event; the hidden flag means show is raised only
 * once after each hide.
 */
using System;
using UnityEngine;

public class InactivityHideUI : PinnedMonoBehaviour<InactivityHideUI>
{
    public float timer = 15;

    private static bool hidden = false;

    public static event Action<bool> on_show_ui;

    public static void ResetTimer()
    {
        if (instance != null)
        {
            instance.CancelInvoke("CallbackHideUI");
            // Cancelling before re-invoking keeps only one hide countdown pending.
            instance.Invoke("CallbackHideUI", instance.timer);
        }

        if (hidden && on_show_ui != null) {
            on_show_ui(true);
        }
        hidden = false;
    }

    private void Awake()
    {
        PinInstance();
        // instance is read after PinInstance, so the pin must come first.
        Invoke("CallbackHideUI", instance.timer);
    }

    private void Update()
    {
        if (Input.touchCount > 0) {
            ResetTimer();
        }
    }

    private void CallbackHideUI()
    {
        hidden = true;

        if (on_show_ui != null) {
            on_show_ui(false);
        }
    }
}
