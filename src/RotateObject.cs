using UnityEngine;

public class RotateObject : MonoBehaviour {

	public float startAngle_x;
	public float startAngle_y;
	public float startAngle_z;

	public float rotateSpeed_x;
	public float rotateSpeed_y;
	public float rotateSpeed_z;
	// Use this for initialization
	void Start () {
		// The start angle is added to the rotation the object already has.
		transform.Rotate(startAngle_x, startAngle_y, startAngle_z);
	}
	
	// Update is called once per frame
	void Update () {
		// Speeds are degrees per second, since they are scaled by deltaTime.
		transform.Rotate( new Vector3(rotateSpeed_x, rotateSpeed_y, rotateSpeed_z) * Time.deltaTime);
	}
}
