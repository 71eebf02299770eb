using UnityEngine;

public class CameraHelper : MonoBehaviour {

	public bool bEnableRotation;
	public float distancei = 1.6f;
	public float heighti = 0.6f;
	public float heightDamping = 3.0f;
	public float rotationDamping = 3.0f;
	public float tiltDamping = 3.0f;
	public float bounceRange = 3;
	public float bounceAmt = 5;
	public Transform targeti;
	public float tiltOffset;
	private float rotSpeed = 5;
	private float currentHeight;
	public float startHeight;

	public string debugTxt;

	// Use this for initialization
	void Start () {
		// startHeight is the resting height the camera sinks back to.
		currentHeight = transform.position.y;
		startHeight = currentHeight;
	}
	
	void LateUpdate () {
		if(bEnableRotation)
		{
			float newHeight = 0;

			RaycastHit hitInfo1;
			// This ray runs along the camera's local left up to bounceRange. On a hit the camera
			// climbs by a share of the hit distance and does not orbit that frame.
			if(Physics.Raycast(transform.position, transform.TransformDirection(-Vector3.right), out hitInfo1, bounceRange))
			{
				debugTxt = "bounce range phisic raycast";
				newHeight = Mathf.Lerp(transform.position.y, transform.position.y + hitInfo1.distance, bounceAmt * Time.deltaTime);			
				transform.position = new Vector3(transform.position.x, newHeight, transform.position.z);
				transform.LookAt(targeti);	
			}
			else
			{
				/// check if theres soemthing in our way - if there is, move us up
				if(Physics.CheckSphere(transform.position, 1))
				{
					debugTxt = "CheckSphere phisic raycast";
					// The camera rises toward bounceAmt units higher while something lies within 1
					// unit.
					newHeight = Mathf.Lerp(transform.position.y, transform.position.y + bounceAmt, bounceAmt * Time.deltaTime);			
					transform.position = new Vector3(transform.position.x, newHeight, transform.position.z);
					transform.LookAt(targeti);	
				}
				/// check is nothing in our way, and we are too high, and move us down
				/// we check this for nothing in a radius of 5 units, to create the bounce effect
				else if(transform.position.y > startHeight && !Physics.CheckSphere(transform.position, 5) )
				{
					debugTxt = "no phisic raycast";
					// The camera descends only once nothing lies within 5 units, not 1. That gap
					// makes it hover before it sinks.
					newHeight = Mathf.Lerp(transform.position.y, startHeight, bounceAmt * Time.deltaTime);			
					transform.position = new Vector3(transform.position.x, newHeight, transform.position.z);
					transform.LookAt(targeti);					
				}
				// The orbit is 5 degrees per second about world up through targeti, so targeti
				// must be set whenever rotation is enabled.
				transform.RotateAround(targeti.transform.position, Vector3.up, rotSpeed * Time.deltaTime);
			}
		}
	}
	
	
		
	void OnDrawGizmosSelected () {
		Gizmos.color = Color.yellow;
		Gizmos.DrawSphere (transform.position, 1.0f);
		// While the object is selected, debugTxt is shown on the object named DebugLabel if it
		// exists.
		GameObject obj = GameObject.Find("DebugLabel");
		if(obj){
			UILabel lbl = obj.GetComponent<UILabel>();
			lbl.text = debugTxt;
		}
	}
}
