using System.Collections.Generic;
using UnityEngine;

public static class UXViewUtil
{
	private static Dictionary<string, IUXView> views = new Dictionary<string, IUXView>();

	/// <summary>
	/// The view under the scene object of that name, its elements in child order. The same
	/// instance each time, unless its elements were destroyed.
	/// </summary>
	public static IUXView Load(string name)
	{
		IUXView view;
		if (views.TryGetValue(name, out view) && view.elements.Count > 0 && !view.elements.Exists(e => e == null))
			return view;

		// The view's objects may be inactive, so they are found through their elements.
		List<UXViewElement> elements = new List<UXViewElement>();
		foreach (UXViewElement element in Resources.FindObjectsOfTypeAll<UXViewElement>())
		{
			Transform root = element.transform;
			while (root != null && root.name != name) root = root.parent;
			if (root == null) continue;

			elements.AddRange(root.GetComponentsInChildren<UXViewElement>(true));
			break;
		}

		view = new UXView(elements);
		views[name] = view;
		return view;
	}

	/// <summary>
	/// A view with a's elements, then those of b's that a lacks.
	/// </summary>
	public static IUXView Merge(IUXView a, IUXView b)
	{
		List<UXViewElement> elements = new List<UXViewElement>(a.elements);
		foreach (UXViewElement element in b.elements)
		{
			if (!elements.Contains(element)) elements.Add(element);
		}
		return new UXView(elements);
	}
}
