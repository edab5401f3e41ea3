// Stand-in for NGUI (UI library): small working replacement, only the members the app calls.
using UnityEngine;

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Apply(float f) { transform.localScale = Vector3.Lerp(from, to, f); }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tw = Prepare<TweenScale>(go, duration);
		tw.from = go.transform.localScale;
		tw.to = scale;
		tw.Started();
		return tw;
	}
}
