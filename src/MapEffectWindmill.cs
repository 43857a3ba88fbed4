/*
 * Spins the object about its local Z axis, easing its speed toward a random target that is
 * re-drawn every three seconds.
 */
using UnityEngine;

public class MapEffectWindmill
	: MonoBehaviour
{
	private float curSpeed = 0f;
	public float TopSpeed = 10f;
	public float BotSpeed = 3f;
	public float accel = 0.5f;

	private Vector3 eAng = Vector3.zero;
	public float resetSpeed = 3f;
	private float randSpeed = 5f;

	public bool isRunning = true;

	private int dir = 1;

	private void Awake()
	{
		curSpeed = 0;
		randSpeed = Random.Range(BotSpeed, TopSpeed);
	}
	void Update()
	{
		if (!isRunning) return;

		float dt = Time.deltaTime;

		resetSpeed -= dt;
		if (resetSpeed <= 0f)
		{
			resetSpeed = 3f;
			randSpeed = Random.Range(BotSpeed, TopSpeed);
			// Direction 1 ramps up, -1 ramps down, and 0 holds the current speed.
			dir = curSpeed < randSpeed ? 1 : -1;
		}

		if (dir == 1)
		{
			if (curSpeed < randSpeed)
			{
				// Steps once per frame, not scaled by time, so it can overshoot the target
				// slightly.
				curSpeed += accel;
			}
			else
			{
				dir = 0;
			}

		}
		else if (dir == -1)
		{
			if (curSpeed > randSpeed)
			{
				curSpeed -= accel;
			}
			else
			{
				dir = 0;
			}
		}


		// Negative, so the Z angle decreases, and it is kept within ±360.
		float z = -curSpeed * dt;
		eAng.z += z;
		if (eAng.z > 360f)
			eAng.z -= 360f;

		if (eAng.z < -360f)
			eAng.z += 360f;

		transform.localEulerAngles = eAng;
	}
}
