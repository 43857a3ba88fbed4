using UnityEngine;

public class OrbitalRotation : MonoBehaviour {
	
	public float angularVelocity = 180f;
	
	void Update () {
		// Rotates by angularVelocity degrees per second around the up axis, converted to
		// radians per frame.
		transform.RotateAround (transform.up, angularVelocity*Time.deltaTime*Mathf.Deg2Rad);
	}
}
