/*
 * On click, asks NavigationController to navigate to the configured view name.
 */
using UnityEngine;

public class NavigationButton : MonoBehaviour
{
	public string view;

	void OnClick()
	{
		NavigationController.Navigate(view);
	}
}
