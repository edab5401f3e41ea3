/*
 * Fades left and right carets in or out to show whether earlier or later pages exist, based on a
 * packed page indicator.
 */
using UnityEngine;

public class CaretPageIndicator : MonoBehaviour
{
    public UIWidget left;
    public UIWidget right;

	private void Awake()
    {
        left.alpha = 0.0f;
        right.alpha = 0.0f;
	}

    public void OnSetPageIndicator(int indicator)
    {
        // The low 16 bits hold the zero-based current page and the high bits the page count; e.g.
        // 196609 is (3 << 16) | 1, page 1 of 3, so both carets show, while page 2 of 3 hides the
        // right one.
        int currentPage = (indicator & 0xffff);
        int totalPages = (indicator >> 16);

        bool canPagePrevious = (currentPage > 0);
        bool canPageNext = ((currentPage + 1) < totalPages);

        ShowCaret(left.gameObject, canPagePrevious);
        ShowCaret(right.gameObject, canPageNext);
    }

    private void ShowCaret(GameObject obj, bool show)
    {
        TweenAlpha tween = TweenAlpha.Begin(obj, 0.25f, (show ? 1.0f : 0.0f));
        tween.method = UITweener.Method.EaseInOut;
        tween.steeperCurves = true;
    }
}
