using UnityEngine;

/// <summary>
/// On the UI root: sizes in design units, whose height is designHeight at any screen aspect.
/// </summary>
public class UXMetrics : MonoBehaviour
{
	public float designHeight = 768;

	public float height { get { return designHeight; } }
	// For example, 1280×720 with designHeight 768 gives a width of about 1365.
	public float width { get { return designHeight * Screen.width / Screen.height; } }

	public float screen_from_du { get { return Screen.height / designHeight; } }

	public new Camera camera { get { return NGUITools.FindCameraForLayer(gameObject.layer); } }

	public static UXMetrics Find(GameObject go)
	{
		return NGUITools.FindInParents<UXMetrics>(go);
	}
}
