// Stand-in for NGUI (UI library): small working replacement, only the members the app calls.
using UnityEngine;

public class Localization : MonoBehaviour
{
	/// <summary>The Localization component that woke last.</summary>
	public static Localization instance;

	public TextAsset[] languages;
	string mLanguage;

	/// <summary>The chosen language's name; until one is chosen, the first language's.</summary>
	public string currentLanguage
	{
		get
		{
			if (mLanguage == null && languages != null && languages.Length > 0 && languages[0] != null)
				return languages[0].name;
			return mLanguage;
		}
		set { mLanguage = value; }
	}

	void Awake() { instance = this; }
}
