// Stand-in for NGUI (UI library): small working replacement, only the members the app calls.
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Apply(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tw = Prepare<TweenPosition>(go, duration);
		tw.from = go.transform.localPosition;
		tw.to = pos;
		tw.Started();
		return tw;
	}
}
