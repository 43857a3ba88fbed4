using UnityEngine;

/// <summary>
/// 端末シェイクの検出. Between accelerationStart and accelerationEnd, a frame whose acceleration
/// exceeds SHAKE_THRESHOLD (in g; the device reads about 1 g at rest) sets SystemData.ShakeFlg,
/// which the shake screens consume.
/// </summary>
public class AccelerationManager : MonoBehaviour
{
	public const float SHAKE_THRESHOLD = 2.0f;

	private static AccelerationManager instance;
	private bool isActive;

	/// <summary>
	/// The scene's AccelerationManager, or a new one on its own object kept across scenes.
	/// </summary>
	public static AccelerationManager Instance
	{
		get {
			if (instance == null) {
				instance = (AccelerationManager)FindObjectOfType(typeof(AccelerationManager));
				if (instance == null) {
					GameObject go = new GameObject("AccelerationManager");
					DontDestroyOnLoad(go);
					instance = go.AddComponent<AccelerationManager>();
				}
			}
			return instance;
		}
	}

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
