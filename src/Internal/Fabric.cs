using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace Internal
{
	class FabricBehaviour : MonoBehaviour { }
}

/// <summary>
/// A disptach point for background tasks. This has to be centeralized, unline thread pool, because
/// Unity API may only run on Unity's main thread.
/// 
/// At a high level, we expect to run code in background threads when doing it takes a long time; this
/// class solves two problems:
///   1) It scheduls things on background threads
///   2) It lets you isolate work from UI work. 
/// </summary>
public static class Fabric
{
	static Internal.FabricBehaviour instance = null;
	
	/// <summary>
	/// Creates, on first use, one hidden host object that all Fabric coroutines run on.
	/// </summary>
	static void Initialize()
	{
		if(instance != null)
			return;	
		
		GameObject go = new GameObject("Fabric scheduler");
		go.hideFlags 	= HideFlags.HideAndDontSave;
		instance 		= go.AddComponent<Internal.FabricBehaviour>();
	}
	
	public static Coroutine Run(IEnumerator coroutine)
	{
		Initialize();

		IEnumerator fabric_coro = new FabricCoroutine(coroutine);
		return instance.StartCoroutine(fabric_coro);
	}
}

public class FabricRunInBackground {}
public class FabricRunInForeground {}
	
class FabricCoroutine : IEnumerator
{
	IEnumerator coroutine;
	bool is_background;
	bool is_finished;

	object foreground_op = null;
	object sync = new object();

	public FabricCoroutine(IEnumerator unity_coroutine)
	{
		coroutine = unity_coroutine;
	}
	
	/// <summary>
	/// Steps the wrapped coroutine on a pool thread. Yielding null or FabricRunInBackground keeps
	/// it there. FabricRunInForeground hands it back to MoveNext on the main thread.
	/// </summary>
	void RunInBackground()
	{
	    while (true)
	    {
			try
			{
	        	if(!coroutine.MoveNext())
	            	break;
			}
			catch(Exception e)
			{
				Debug.LogException(e);
			}
	        object current = coroutine.Current;
	        if ((current == null) || (current is FabricRunInBackground))
			{
				continue;
			}
	        else if (current is FabricRunInForeground)
			{
				lock(sync)
				{
					is_background = false;
				}
			
				return;
			}
	        else
			{
				// Any other yielded value is not allowed while on the pool thread; it is logged and
				// ends the coroutine.
				Debug.LogException(new InvalidOperationException());
				break;
			}
	    }
	
		lock(sync)
		{
			is_finished = true;
			is_background = false;
		}
	}
	
	public bool MoveNext()
	{
		lock(sync)
		{
			// While the pool thread owns the coroutine, returning true keeps Unity polling each
			// frame without stepping it.
			if(is_background)
				return true;
			if(is_finished)
				return false;
		}

		try
		{
			// An exception on the main thread is logged and ends the coroutine.
			if(!coroutine.MoveNext())
				return false;
		}
		catch(Exception e)
		{
			Debug.LogException(e);
			return false;
		}
		
		foreground_op = coroutine.Current;
		
		if(foreground_op is FabricRunInBackground)
		{
			// Set before queuing, so the next MoveNext cannot step the coroutine alongside the
			// pool thread.
			lock(sync)
			{
				is_background = true;
			}

			ThreadPool.QueueUserWorkItem((object state) => {
				RunInBackground();
			});
			
			return true;
		}

		return true; 
	}

	public void Reset()
	{
		throw new NotSupportedException();
	}

	public object Current 
	{ 
		get
		{
			return foreground_op;
		}
	}
}
