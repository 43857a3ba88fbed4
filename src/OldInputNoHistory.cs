/*
 * Plain value structs for compass readings with a timestamp and location data with a status, plus
 * a mouse state of up, down or held this frame.
 */
using UnityEngine;

public struct OldCompassData
{
	public bool enabled;

	public float magneticHeading;

	public float trueHeading;

	public float headingAccuracy;

	public Vector3 rawVector;

	public double timestamp;
}
public struct OldLocationData
{
	public bool isEnabledByUser;

	public LocationServiceStatus status;

	public LocationInfo lastData;
}
public enum MouseState
{
	UpThisFrame,
	DownThisFrame,
	HeldDown
}
