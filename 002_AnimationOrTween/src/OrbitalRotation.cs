using UnityEngine;

public class OrbitalRotation : MonoBehaviour {
	
	public float angularVelocity = 180f;
	
	void Update () {
		// Rotates by the sine of the per-frame angle, so the result depends on frame rate, not
		// just angularVelocity.
		transform.RotateAround (transform.up, Mathf.Sin(angularVelocity*Time.deltaTime));
	}
}
