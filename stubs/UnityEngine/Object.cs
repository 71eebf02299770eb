// Stands in for the Unity engine here: a plain stand-in, not the engine. Objects, components and the
// scene, with what src/ calls and what the example and the tests need to play the engine's part.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object obj)
		{
			return (object)obj != null && !obj.destroyed;
		}

		// At once here; the engine waits for the end of the frame.
		public static void Destroy (Object obj)
		{
			obj.destroyed = true;
			if (obj is Component c) c.gameObject.components.Remove(c);
			if (obj is GameObject go) GameObject.scene.Remove(go);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
		public Camera camera { get { return gameObject.GetComponent<Camera>(); } }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour { }

	public class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();

		public Transform transform { get; private set; }
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		// Looks from the newest object back, so a test's own objects stand before earlier tests'.
		public static GameObject Find (string name)
		{
			for (int i = scene.Count - 1; i >= 0; i--)
				if (scene[i].name == name && scene[i].activeSelf) return scene[i];
			return null;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (Component c in components)
				if (c is T) return (T)c;
			return null;
		}

		public void SetActive (bool value) { activeSelf = value; }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		// Calls the method of that name, public or private, on each component that has one.
		public void SendMessage (string methodName)
		{
			foreach (Component c in components.ToArray()) {
				MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
				if (m != null) m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}
	}

	// No parenting here: localPosition is position.
	public class Transform : Component
	{
		public Vector3 position;
		Quaternion rotation = Quaternion.identity;

		public Vector3 localPosition { get { return position; } set { position = value; } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }

		public void Rotate (float xAngle, float yAngle, float zAngle, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(xAngle, yAngle, zAngle);
			rotation = relativeTo == Space.Self ? rotation * q : q * rotation;
		}

		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt (Transform target) { LookAt(target.position); }

		// Turns forward (+z) to the point, with no roll.
		public void LookAt (Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.magnitude == 0) return;
			rotation = Quaternion.Euler((float)System.Math.Asin(-d.y / d.magnitude) * Mathf.Rad2Deg, (float)System.Math.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
		}

		public Vector3 TransformDirection (Vector3 direction) { return rotation * direction; }
	}
}
