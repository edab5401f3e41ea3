using ApplicationAnalytics;
using UnityEngine;

public class TargetPrintButton : MonoBehaviour
{
    /// <summary>
    /// Only records the press for analytics.
    /// </summary>
    private void OnClick()
    {
        ApplicationManager.analyticsWrapper.LogButtonPressed("Print", "menu_button_pressed");
    }
}
