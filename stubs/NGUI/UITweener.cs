// Stand-in for NGUI (UI library): small working replacement, only the members the app calls.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }

	public Method method = Method.Linear;
	public bool steeperCurves;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float mTime;

	/// <summary>Writes the value at factor f (0 = from, 1 = to).</summary>
	protected abstract void Apply(float f);

	void Update()
	{
		mTime += Time.deltaTime;
		if (duration > 0f && mTime < duration) Apply(Ease(mTime / duration));
		else Finish();
	}

	void Finish()
	{
		Apply(1f);
		enabled = false;
		EventDelegate.Execute(onFinished);
	}

	float Ease(float f)
	{
		switch (method)
		{
			case Method.EaseIn:
				f = 1f - Mathf.Cos(f * Mathf.PI * 0.5f);
				return steeperCurves ? f * f : f;
			case Method.EaseOut:
				f = 1f - Mathf.Sin(f * Mathf.PI * 0.5f);
				return 1f - (steeperCurves ? f * f : f);
			case Method.EaseInOut:
				f = f * f * (3f - 2f * f);
				return steeperCurves ? f * f * (3f - 2f * f) : f;
		}
		return f;
	}

	/// <summary>The widget on the object, or else the first one below it.</summary>
	protected UIWidget FindWidget()
	{
		UIWidget w = GetComponent<UIWidget>();
		return (w != null) ? w : GetComponentInChildren<UIWidget>();
	}

	/// <summary>Reuses or adds the tweener on go and restarts it; the caller sets from and to, then calls Started.</summary>
	protected static T Prepare<T>(GameObject go, float duration) where T : UITweener
	{
		T tw = go.GetComponent<T>();
		if (tw == null) tw = go.AddComponent<T>();
		tw.mTime = 0f;
		tw.duration = duration;
		return tw;
	}

	protected void Started()
	{
		enabled = true;
		if (duration <= 0f) Finish();
	}
}
