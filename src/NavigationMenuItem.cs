using ApplicationAnalytics;
using UnityEngine;

public class NavigationMenuItem : MonoBehaviour
{
	public UILabel label;
	public UILabel icon;

	/// <summary>
	/// Logs the entry label. NavigationButton on the same object handles the navigation.
	/// </summary>
	private void OnClick()
	{
		ApplicationManager.analyticsWrapper.LogButtonPressed(label.text, "menu_button_pressed");
	}

}
