/*
 * Only stores a prefab, per-axis rotation values and a count; nothing here reads them.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TerrainRand : MonoBehaviour {
	public GameObject prefab;
	public float randomRotationX;
	public float randomRotationY;
	public float randomRotationZ;
	public int count = 1000;

}
