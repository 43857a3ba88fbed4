// Stand-in of the EasyTouch gesture library: the gesture events the game listens to (raised by whoever reads the touches) and the Gesture they carry.
using UnityEngine;

public class Gesture
{
	public int fingerIndex;
	public int touchCount;
	public Vector2 position;
	public Vector2 deltaPosition;
	public Vector2 swipeVector;
	public float swipeLength;
	public float deltaPinch;
	public float twistAngle;

	// the touch's place in the world, z away from the main camera (or at world z when worldZ is set)
	public Vector3 GetTouchToWordlPoint(float z, bool worldZ = false)
	{
		Camera cam = Camera.main;
		if (cam == null) {
			return new Vector3(position.x, position.y, z);
		}
		float distance = worldZ ? z - cam.transform.position.z : z;
		return cam.ScreenToWorldPoint(new Vector3(position.x, position.y, distance));
	}
}

public class EasyTouch : MonoBehaviour
{
	public delegate void TouchStartHandler(Gesture gesture);
	public delegate void TouchDownHandler(Gesture gesture);
	public delegate void TouchUpHandler(Gesture gesture);
	public delegate void DoubleTapHandler(Gesture gesture);
	public delegate void PinchInHandler(Gesture gesture);
	public delegate void PinchOutHandler(Gesture gesture);
	public delegate void PinchEndHandler(Gesture gesture);
	public delegate void TwistHandler(Gesture gesture);
	public delegate void Swipe2FingersHandler(Gesture gesture);

	public static event TouchStartHandler On_TouchStart;
	public static event TouchDownHandler On_TouchDown;
	public static event TouchUpHandler On_TouchUp;
	public static event DoubleTapHandler On_DoubleTap;
	public static event PinchInHandler On_PinchIn;
	public static event PinchOutHandler On_PinchOut;
	public static event PinchEndHandler On_PinchEnd;
	public static event TwistHandler On_Twist;
	public static event Swipe2FingersHandler On_Swipe2Fingers;
}
