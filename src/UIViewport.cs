using UnityEngine;

// Apply this script to your VPCamera object
[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) { sourceCamera = Camera.main; }
	}

	/// <summary>
	/// Update the viewport rectangle and the orthographic size every frame.
	/// </summary>

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 v0 = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 v1 = sourceCamera.WorldToScreenPoint(bottomRight.position);
			// Screen y grows upward, so y comes from the bottom-right marker. Markers at (100,600)
			// and (500,200) on a 1000x800 screen give the rect (0.1, 0.25, 0.4, 0.5).
			Rect rect = new Rect(v0.x / Screen.width, v1.y / Screen.height,
				(v1.x - v0.x) / Screen.width, (v0.y - v1.y) / Screen.height);

			// Ortho size shrinks with viewport height: fullSize 1 and height 0.5 give 0.5.
			float size = fullSize * rect.height;

			// Only update values if they change, so DX3D applications don't need to re-create their render targets every frame.
			if (rect != mCam.rect) { mCam.rect = rect; }
			if (mCam.orthographicSize != size) { mCam.orthographicSize = size; }
		}
	}
}
