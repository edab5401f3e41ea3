/*
 * Holds build identification strings as static fields and logs the full version and build time
 * once, when the component awakes.
 */
using UnityEngine;

public class AppVersion : MonoBehaviour {
	public static readonly string version = "2.0.1.110";
	public static readonly string versionFull = "v2.0.1.110-32-g89d79ef-dirty";
	public static readonly string buildTime = "05/28/2014 02:22:21";

	void Awake() {
		Debug.Log(string.Format("Version {0} built on {1}", versionFull, buildTime));
	}
}
