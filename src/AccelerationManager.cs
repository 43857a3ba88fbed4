using UnityEngine;

/// <summary>
/// 端末シェイクの検出. Between accelerationStart and accelerationEnd, a frame whose acceleration
/// exceeds SHAKE_THRESHOLD (in g; the device reads about 1 g at rest) sets SystemData.ShakeFlg,
/// which the shake screens consume.
/// </summary>
public class AccelerationManager : DeviceSingleton<AccelerationManager>
{
	public const float SHAKE_THRESHOLD = 2.0f;

	private bool isActive;

	/// <summary>
	/// Called every frame while a screen waits for a shake; only the first call starts watching.
	/// </summary>
	public void accelerationStart()
	{
		isActive = true;
	}

	public void accelerationEnd()
	{
		isActive = false;
	}

	private void Update()
	{
		if (!isActive) {
			return;
		}
		if (Input.acceleration.sqrMagnitude >= SHAKE_THRESHOLD * SHAKE_THRESHOLD) {
			masterDataManager.Instance.systemData.ShakeFlg = true;
		}
	}
}
