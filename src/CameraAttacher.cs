/*
 * Keeps the camera behind a target each frame, easing toward the target's yaw and looking at a
 * point raised by one of two offsets, picked by bEnableOffset.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraAttacher : MonoBehaviour {
	public Transform target;
	public float distance = 10.0f;
	public float height = 8.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 50.0f;

	public Vector3 Offset_noFuto = new Vector3(0f, 2.6f, 0f);
	public Vector3 Offset_Futo = new Vector3(0f, 3.6f, 0f);

	public bool bEnableOffset;
	public Vector3 newTarget;

	/// <summary>
	/// Restores both offsets to their starting values, overwriting any inspector edits.
	/// </summary>
	public void SetOffsets()
	{
		Offset_noFuto = new Vector3(0f, 2.6f, 0f);
		Offset_Futo = new Vector3(0f, 3.6f, 0f);
	}

	void Update () {
		if (!target)
			return;
		
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;

		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;

		// LerpAngle clamps its factor, so with damping 50 any frame longer than 0.02 seconds snaps
		// straight to the target's yaw.
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

		// In the editor, Play mode included, the height snaps instead of easing.
		if( Application.isEditor){
			currentHeight = target.position.y + height;
		}
		else{
			currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		}

		Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

		newTarget = target.position;
		if(bEnableOffset){
			newTarget = newTarget + Offset_Futo;
		}
		else{
			newTarget = newTarget + Offset_noFuto;
		}

		transform.position = newTarget;
	
		transform.position -= currentRotation * Vector3.forward * distance;
		// Replacing y means the offset's height moves only the look point, not the camera.
		transform.position = new Vector3(transform.position.x, currentHeight,transform.position.z);
			
	
		transform.LookAt (newTarget);

	}
}
