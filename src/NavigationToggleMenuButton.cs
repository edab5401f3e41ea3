using ApplicationAnalytics;
using UnityEngine;

public class NavigationToggleMenuButton : MonoBehaviour
{
    /// <summary>
    /// Opens the menu if closed, otherwise closes it, then logs the press.
    /// </summary>
    private void OnClick()
    {
        NavigationController.ToggleMenu();
        ApplicationManager.analyticsWrapper.LogButtonPressed("menu", "menu_button_pressed");
    }
}
