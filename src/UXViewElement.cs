using UnityEngine;

/// <summary>
/// A UI object that views show and hide. A widget on it fades; hidden, it is inactive.
/// </summary>
public class UXViewElement : MonoBehaviour
{
	public float fade_time = 0.5f;

	public void Show(bool immediate)
	{
		UIWidget widget = GetComponent<UIWidget>();
		// An element already shown fades up from its current alpha, so it does not flicker.
		if (widget && !gameObject.activeSelf) widget.alpha = 0f;
		gameObject.SetActive(true);
		if (!widget) return;

		if (immediate)
		{
			StopFade();
			widget.alpha = 1f;
			return;
		}

		TweenAlpha tween = TweenAlpha.Begin(gameObject, fade_time, 1f);
		tween.onFinished.Clear();
	}

	public void Hide(bool immediate)
	{
		if (immediate || !GetComponent<UIWidget>() || !gameObject.activeInHierarchy)
		{
			StopFade();
			gameObject.SetActive(false);
			return;
		}

		TweenAlpha tween = TweenAlpha.Begin(gameObject, fade_time, 0f);
		EventDelegate.Set(tween.onFinished, () => gameObject.SetActive(false));
	}

	/// <summary>
	/// Stops a running fade, so a late finish does not hide the element again.
	/// </summary>
	private void StopFade()
	{
		TweenAlpha tween = GetComponent<TweenAlpha>();
		if (!tween) return;
		tween.onFinished.Clear();
		tween.enabled = false;
	}
}
