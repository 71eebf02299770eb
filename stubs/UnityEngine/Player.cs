// Stands in for the Unity engine here: a plain stand-in, not the engine. The device and the player
// loop as statics that the example and the tests set, the log, and Physics against SphereColliders.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 acceleration;
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }

		public static float GetAxis (string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}

		// The engine's part: what GetAxis gives for that axis from now on.
		public static void SetAxis (string axisName, float value) { axes[axisName] = value; }
	}

	public static class Screen
	{
		public static int width;
		public static int height;
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public static class Application
	{
		public static bool isEditor;
	}

	public static class Debug
	{
		public static void Log (object message) { System.Console.WriteLine(message); }
	}

	// Draws nothing.
	public static class Gizmos
	{
		public static Color color;

		public static void DrawSphere (Vector3 center, float radius) { }
	}

	public struct RaycastHit
	{
		public float distance;
	}

	public static class Physics
	{
		// The nearest SphereCollider in front of the ray within maxDistance; one the ray starts inside
		// is not hit.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			bool hit = false;
			Vector3 d = direction * (1 / direction.magnitude);
			foreach (SphereCollider s in Colliders()) {
				Vector3 o = origin - s.transform.position;
				float b = o.x * d.x + o.y * d.y + o.z * d.z;
				float c = o.x * o.x + o.y * o.y + o.z * o.z - s.radius * s.radius;
				if (c < 0 || b * b - c < 0) continue;
				float distance = -b - (float)System.Math.Sqrt(b * b - c);
				if (distance >= 0 && distance <= maxDistance && (!hit || distance < hitInfo.distance)) {
					hitInfo.distance = distance;
					hit = true;
				}
			}
			return hit;
		}

		public static bool CheckSphere (Vector3 position, float radius)
		{
			foreach (SphereCollider s in Colliders())
				if ((s.transform.position - position).magnitude <= radius + s.radius) return true;
			return false;
		}

		static IEnumerable<SphereCollider> Colliders ()
		{
			foreach (GameObject go in GameObject.scene)
				if (go.activeSelf)
					foreach (Component c in go.components)
						if (c is SphereCollider) yield return (SphereCollider)c;
		}
	}
}
