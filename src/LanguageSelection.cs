/*
 * Fills a popup list with the names of the localization language assets at start, selects the
 * current language, and writes each later pick back to Localization's current language.
 */
using UnityEngine;

/// <summary>
/// Language selection screen sample.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Start ()
	{
		mList = GetComponent<UIPopupList>();

		if (Localization.instance != null && Localization.instance.languages != null && Localization.instance.languages.Length > 0)
		{
			mList.items.Clear();
			for (int i = 0, imax = Localization.instance.languages.Length; i < imax; ++i)
			{
				TextAsset asset = Localization.instance.languages[i];
				// Null assets are skipped, so list positions need not match indices into
				// languages.
				if (asset != null) mList.items.Add(asset.name);
			}
			mList.value = Localization.instance.currentLanguage;
		}

		// The handler is added even when the list was not refilled, and it checks for a
		// Localization instance itself.
		EventDelegate.Add(mList.onChange, OnChange);
	}

	void OnChange ()
	{
		if (Localization.instance != null)
			Localization.instance.currentLanguage = UIPopupList.current.value;
	}
}
