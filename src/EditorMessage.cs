/// <summary>
/// Message codes set in spaced numeric groups, from Invalid 0 to Reserved 255, so each code fits in
/// one byte.
/// </summary>
public enum EditorMessage
{
	Invalid = 0,
	Hello = 1,
	GyroSettings = 2,
	ScreenOrientation = 3,
	ScreenStream = 10,
	WebCamStartStream = 20,
	WebCamStopStream = 21,
	LocationServiceStart = 30,
	LocationServiceStop = 31,
	CompassSetEnabled = 32,
	Reserved = 255
}
