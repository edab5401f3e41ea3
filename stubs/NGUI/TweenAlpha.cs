// Stand-in for NGUI (UI library): small working replacement, only the members the app calls.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	UIWidget mWidget;

	protected override void Apply(float f) { mWidget.alpha = Mathf.Lerp(from, to, f); }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tw = Prepare<TweenAlpha>(go, duration);
		tw.mWidget = tw.FindWidget();
		tw.from = tw.mWidget.alpha;
		tw.to = alpha;
		tw.Started();
		return tw;
	}
}
