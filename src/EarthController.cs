/*
 * Rotates the object in world space on a single-finger touch, subscribing to EasyTouch's
 * touch-down event only while the component is enabled.
 */
using UnityEngine;

public class EarthController : MonoBehaviour
{
	public float Speed = 0.01f;
	
	void Update ()
	{
	}

	void setDelegate()
	{
		EasyTouch.On_TouchDown += On_TouchDown;
	}

	void deleteDelegate()
	{
		EasyTouch.On_TouchDown -= On_TouchDown;
	}
	
	void OnEnable()
	{
		setDelegate();
	}

	void OnDisable()
	{
		deleteDelegate();
	}

	void OnDestroy()
	{
		deleteDelegate();
	}

	private void On_TouchDown(Gesture gesture)
	{
		planetRotation(gesture);
	}

	private void planetRotation(Gesture gesture)
	{
		float x = 0.0f;
		float y = 0.0f;
		if (gesture.touchCount == 1) {
			// Vertical drag turns about x and horizontal drag about y, each scaled by Speed * 10.
			x = gesture.deltaPosition.y * Speed * 10;
			y = -gesture.deltaPosition.x * Speed * 10;
			float z = 0.0f;
			gameObject.transform.Rotate (x, y, z, Space.World);
		}
	}
}
