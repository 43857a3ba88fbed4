/*
 * Each frame rotates tmRotationStar about z by _rotationSpeed degrees, decreasing the angle and
 * keeping it within (-360, 0].
 */
using UnityEngine;

public class GUILoadingObject : MonoBehaviour
{
	[SerializeField] Transform	tmRotationStar = null;
	[SerializeField] int _rotationSpeed = 10;

	private Vector3 _eulerAngle = new Vector3();

	void Update()
	{
		_eulerAngle.Set(0, 0, (_eulerAngle.z - _rotationSpeed) % 360.0f);
		tmRotationStar.localRotation = Quaternion.Euler(_eulerAngle);
	}
}
