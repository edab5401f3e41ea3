/*
 * Sets the label to the app version with a "v" prefix when the object awakes.
 */
using UnityEngine;

public class VersionLabel : MonoBehaviour
{
	public UILabel label;

	private void Awake()
	{
        label.text = ("v" + AppVersion.version);
    }
}
