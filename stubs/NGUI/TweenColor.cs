// Stand-in for NGUI (UI library): small working replacement, only the members the app calls.
using UnityEngine;

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;
	UIWidget mWidget;

	protected override void Apply(float f) { mWidget.color = Color.Lerp(from, to, f); }

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor tw = Prepare<TweenColor>(go, duration);
		tw.mWidget = tw.FindWidget();
		tw.from = tw.mWidget.color;
		tw.to = color;
		tw.Started();
		return tw;
	}
}
