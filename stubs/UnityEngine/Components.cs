// Stands in for the Unity engine here: a plain stand-in, not the engine. The components src/ uses;
// nothing is simulated or drawn, the example and the tests set what the physics would report.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 centerOfMass;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;

		public void WakeUp () { }
	}

	public class WheelCollider : Component
	{
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		public float rpm;
		public float radius;
	}

	// The one collider shape the stand-in's Physics knows: radius around the transform's position.
	public class SphereCollider : Component
	{
		public float radius = 0.5f;
	}

	public struct SoftJointLimit
	{
		public float limit;
	}

	public class CharacterJoint : Component
	{
		public Vector3 anchor;
		public Vector3 axis;
		public Vector3 swingAxis;
		public SoftJointLimit lowTwistLimit;
		public SoftJointLimit highTwistLimit;
		public Rigidbody connectedBody;
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1;
		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5;

		// The first camera whose object is tagged "MainCamera".
		public static Camera main {
			get {
				foreach (GameObject go in GameObject.scene)
					if (go.tag == "MainCamera" && go.GetComponent<Camera>()) return go.GetComponent<Camera>();
				return null;
			}
		}

		// Orthographic, looking along +z: the camera's position is the screen's centre and
		// orthographicSize is half the screen's height.
		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector3 d = position - transform.position;
			float pixels = Screen.height / (2 * orthographicSize);
			return new Vector3(d.x * pixels + Screen.width / 2f, d.y * pixels + Screen.height / 2f, d.z);
		}
	}

	public class ExecuteInEditMode : System.Attribute { }

	public class RequireComponent : System.Attribute
	{
		public RequireComponent (System.Type requiredComponent) { }
	}

	public class AddComponentMenu : System.Attribute
	{
		public AddComponentMenu (string menuName) { }
	}
}
