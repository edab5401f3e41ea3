using System;
using UnityEngine;

public class NavigationMenu : MonoBehaviour
{
	public GameObject itemPrefab;
	public Transform itemRoot;
	public float itemHeight;

	private void Start()
	{
		int i = 0;
		foreach (NavigationEntry entry in NavigationController.entries)
		{
			// The current view is skipped and i counts only shown items, so rows stay contiguous.
			if (entry.view == NavigationController.current_view) continue;

			GameObject go = (GameObject)UnityEngine.Object.Instantiate(itemPrefab);
			go.name = i + " " + entry.label;

			Transform xfrm = go.transform;
			xfrm.parent = itemRoot;
			xfrm.MakeLocalIdentity();

			// Rows stack downward. For example, itemHeight 80 puts the third shown row at y -160.
			xfrm.localPosition = new Vector3(0, i * -itemHeight);

			NavigationMenuItem item = go.GetComponent<NavigationMenuItem>();
			item.label.text = entry.label;
			item.icon.text = entry.icon;

			NavigationButton button = go.GetComponent<NavigationButton>();
			button.view = entry.view;

			++i;
		}
	}
}
