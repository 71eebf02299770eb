using UnityEngine;

/// <summary>
/// Rotates targetObj about its own vertical axis while a single touch moves horizontally.
/// </summary>
public class CarSwiper : MonoBehaviour
{
	private float startTime;
	private Vector2 startPos;
	private float lastXPos;
	private bool couldBeSwipe;
	
	public float comfortZone; // Size of the comfort zone - shouldnt be too small
	public float minSwipeDist; // Min distance for a swipe to be registered
	public float maxSwipeTime; // Maximum time for a swipe - should be short

	public Transform targetObj;
	private float startAngle;

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		if (Input.touchCount > 0)
		{
			var touch = Input.touches[0];

			switch (touch.phase)
			{
			case TouchPhase.Began:
				StartTouch(touch.position);
				break;

			case TouchPhase.Moved:
				TouchUpdate(touch.position.x);
				break;

			case TouchPhase.Stationary:
				// A finger that pauses is no longer treated as a swipe for the rest of that touch.
				couldBeSwipe = false;
				break;

			case TouchPhase.Ended:
				TouchEnded(touch.position);
				break;
			}
		}
	}

	void StartTouch(Vector2 currentPos)
	{
		couldBeSwipe = true;
		startPos = currentPos;
		lastXPos = currentPos.x;
		startTime = Time.time;
		if (targetObj != null)
		{
			startAngle = targetObj.eulerAngles.y;
		}

		Debug.Log("Start touch: " + startPos);
	}

	void TouchEnded(Vector2 currentPos)
	{
		Debug.Log("End touch: " + currentPos);

		var travelTime = Time.time - startTime;
		var travelDist = (currentPos - startPos).magnitude;

		if (couldBeSwipe && (travelTime < maxSwipeTime) && (travelDist > minSwipeDist))
		{
			// It's a swipe - horizontal or vertical
			var sign = Mathf.Sign(currentPos.x - startPos.x);
			// calculate positive or negative
			Debug.Log("Swipe! Direction: " + sign);

			couldBeSwipe = false;
		}
	}

	void TouchUpdate(float currentXPos)
	{
		// Shift is measured from the last frame's x, so rotation follows per-frame movement;
		// startPos keeps where the touch began, for TouchEnded.
		var shift = currentXPos - lastXPos;

		if (couldBeSwipe)
		{
			Debug.Log("Swipe Update: " + shift);

			if (targetObj != null)
			{
				targetObj.Rotate(0, -shift, 0, Space.Self);

			}

			// A single-frame move wider than comfortZone ends the swipe, stopping further
			// rotation.
			if (Mathf.Abs(currentXPos - lastXPos) > comfortZone)
				couldBeSwipe = false;

			lastXPos = currentXPos;
		}
	}
}
