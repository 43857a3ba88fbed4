// Stand-in of the Unity engine: input devices (touches, keys, mouse), Screen, Handheld, TouchScreenKeyboard, location types;
// the touches are those the Player's typed input sets for each frame (SetTouches); no key or mouse.

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
	public enum KeyCode { None = 0, Escape = 27, P = 112, UpArrow = 273, DownArrow = 274, Home = 278, Menu = 319 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static Touch[] current = new Touch[0];
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }
		// the touches that the coming frames read, until set again
		public static void SetTouches(params Touch[] frameTouches) { current = frameTouches; }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static Vector3 mousePosition { get; }
		public static Vector3 acceleration { get; set; }		// (set by the Player's typed shake)
		public static LocationService location { get; } = new LocationService();
		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static float GetAxis(string axisName) { return 0f; }
	}

	public enum LocationServiceStatus { Stopped = 0, Initializing = 1, Running = 2, Failed = 3 }
	public struct LocationInfo
	{
		public float latitude { get; set; }
		public float longitude { get; set; }
	}

	// the device's location: off unless the Player or a test turns isEnabledByUser on and sets lastData
	public class LocationService
	{
		public bool isEnabledByUser { get; set; }
		public LocationServiceStatus status { get; private set; }
		public LocationInfo lastData { get; set; }
		public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters) { status = isEnabledByUser ? LocationServiceStatus.Running : LocationServiceStatus.Failed; }
		public void Stop() { status = LocationServiceStatus.Stopped; }
	}

	public static class Screen
	{
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 1136;
	}

	public static class Handheld
	{
		public static void Vibrate() { }
	}

	public enum TouchScreenKeyboardType { Default = 0 }

	// the keyboard opens with its text and stays open until the user types (Type) or a test sets active, done and text
	public class TouchScreenKeyboard
	{
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			return current = new TouchScreenKeyboard { text = text, active = true };
		}
		public static TouchScreenKeyboard current { get; private set; }
		public string text { get; set; }
		bool isActive, isDone;
		int typedFrame = int.MaxValue - 1;
		// what the user types: as on a phone, the text stands in the open keyboard for the next frame, then the keyboard is done and closed
		public void Type(string typed) { text = typed; typedFrame = Time.frameCount; }
		public bool active { get { return isActive && Time.frameCount <= typedFrame + 1; } set { isActive = value; } }
		public bool done { get { return isDone || Time.frameCount > typedFrame + 1; } set { isDone = value; } }
		public bool wasCanceled { get; set; }
	}

	public static class iPhoneSettings
	{
		public static iPhoneGeneration generation { get { return iPhoneGeneration.Unknown; } }
	}
	public enum iPhoneGeneration { Unknown = 0, iPhone3GS = 3, iPhone4 = 8, iPodTouch4Gen = 9, iPhone4S = 11, iPodTouch5Gen = 14, iPadMini1Gen = 15, iPad1Gen = 7 }
}
