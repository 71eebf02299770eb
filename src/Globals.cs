/*
 * Holds a version string, default 1.0, which GetVersionString returns unchanged.
 */
using UnityEngine;

public class Globals : MonoBehaviour {
	public string version = "1.0";

	public string GetVersionString () {
		return version;
	}
}
