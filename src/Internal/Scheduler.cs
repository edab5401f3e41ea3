/*
 * Provides a hidden, persistent host object for running coroutines and broadcasting application
 * pause events with no scene object needed. The host is created lazily on the first StartCoroutine
 * call or subscription, and it forwards Unity's OnApplicationPause to the subscribers.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Internal
{
    class SchedulerBehavior : MonoBehaviour
    {
        public Action<bool> on_application_pause;

        void OnApplicationPause(bool pause)
        {
            if (on_application_pause != null)
                on_application_pause(pause);
        }
    }
}

/// <summary>
/// A central point for running coroutines and listening to application pause, independent of
/// any object in the scene.
/// </summary>
static class Scheduler
{
    static Internal.SchedulerBehavior instance = null;
    public static event Action<bool> OnApplicationPause 
    {
        add 
        { 
            // Subscribing creates the host if needed, so the handler always has an object to
            // attach to.
            Initialize(); 
            instance.on_application_pause += value; 
        }
        remove 
        { 
            // Unsubscribing before any host exists does nothing.
            if (instance == null) 
                return;
            instance.on_application_pause -= value; 
        }
    }

	static void Initialize()
	{
		if (instance != null)
			return;	
		
		GameObject go = new GameObject("Coroutine Scheduler");
		go.hideFlags = HideFlags.HideAndDontSave;
        instance = go.AddComponent<Internal.SchedulerBehavior>();
	}

    public static Coroutine StartCoroutine(IEnumerator coroutine)
    {
        Initialize();
        return instance.StartCoroutine(coroutine);
    }
}
