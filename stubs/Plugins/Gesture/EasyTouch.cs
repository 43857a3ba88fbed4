// Stand-in of the EasyTouch gesture library: the component that turns the engine's touches into the gesture events the game listens to, and the Gesture they carry.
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

	// a second tap within this time and distance of the first is a double tap
	const float DoubleTapTime = 0.3f;
	const float DoubleTapDistance = 30f;

	float lastTapTime = -1f;
	Vector2 lastTapPosition;
	bool twoFingers;
	float lastDistance;
	float lastAngle;

	// each frame: one finger gives start, down (while held) and up; two fingers give pinch, twist and swipe
	void Update()
	{
		Touch[] touches = Input.touches;
		if (touches.Length == 2) {
			TwoFingers(touches[0], touches[1]);
			return;
		}
		if (twoFingers) {
			twoFingers = false;
			if (On_PinchEnd != null) {
				On_PinchEnd(new Gesture { touchCount = touches.Length });
			}
		}
		foreach (Touch t in touches) {
			Gesture g = new Gesture { fingerIndex = t.fingerId, touchCount = touches.Length, position = t.position, deltaPosition = t.deltaPosition };
			switch (t.phase) {
			case TouchPhase.Began:
				if (On_TouchStart != null) On_TouchStart(g);
				if (lastTapTime >= 0f && Time.time - lastTapTime <= DoubleTapTime && Vector2.Distance(lastTapPosition, t.position) <= DoubleTapDistance) {
					lastTapTime = -1f;
					if (On_DoubleTap != null) On_DoubleTap(g);
				} else {
					lastTapTime = Time.time;
					lastTapPosition = t.position;
				}
				break;
			case TouchPhase.Moved:
			case TouchPhase.Stationary:
				if (On_TouchDown != null) On_TouchDown(g);
				break;
			case TouchPhase.Ended:
			case TouchPhase.Canceled:
				if (On_TouchUp != null) On_TouchUp(g);
				break;
			}
		}
	}

	void TwoFingers(Touch a, Touch b)
	{
		Vector2 between = b.position - a.position;
		float distance = between.magnitude;
		float angle = (float)(System.Math.Atan2(between.y, between.x) * 180.0 / System.Math.PI);
		if (!twoFingers) {
			twoFingers = true;
			lastDistance = distance;
			lastAngle = angle;
			return;
		}
		Gesture g = new Gesture { touchCount = 2, position = (a.position + b.position) * 0.5f, deltaPosition = (a.deltaPosition + b.deltaPosition) * 0.5f };

		float pinch = distance - lastDistance;
		g.deltaPinch = Mathf.Abs(pinch);
		if (pinch < 0f && On_PinchIn != null) On_PinchIn(g);
		if (pinch > 0f && On_PinchOut != null) On_PinchOut(g);

		float twist = (angle - lastAngle + 540f) % 360f - 180f;
		if (twist != 0f && On_Twist != null) {
			g.twistAngle = twist;
			On_Twist(g);
		}

		// both fingers moving the same way is a two-finger swipe
		if (Vector2.Dot(a.deltaPosition, b.deltaPosition) > 0f && On_Swipe2Fingers != null) {
			g.swipeVector = g.deltaPosition;
			g.swipeLength = g.deltaPosition.magnitude;
			On_Swipe2Fingers(g);
		}
		lastDistance = distance;
		lastAngle = angle;
	}
}
