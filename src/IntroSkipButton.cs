/*
 * Switches the skip button's text to lastPageText on the final page of a packed page indicator.
 */
using UnityEngine;

public class IntroSkipButton : MonoBehaviour
{
    public UILabel label;
    public string pageText;
    public string lastPageText;

    private	void Start()
    {
        label.text = pageText;
	}

    public void OnSetPageIndicator(int indicator)
    {
        int page = (indicator & 0xffff);
        int total = (indicator >> 16);

        // Example: indicator (4 << 16) | 3 is page 3 of 4, the last page, so lastPageText shows.
        label.text = ((page + 1) == total) ? lastPageText : pageText;
    }
}
