using UnityEngine;

/// <summary>
/// Instance is the scene's T, or a new one on its own object kept across scenes
/// (AccelerationManager, LocationManager).
/// </summary>
public abstract class DeviceSingleton<T> : MonoBehaviour where T : DeviceSingleton<T>
{
	private static T instance;

	public static T Instance
	{
		get {
			if (instance == null) {
				instance = (T)FindObjectOfType(typeof(T));
				if (instance == null) {
					GameObject go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					instance = go.AddComponent<T>();
				}
			}
			return instance;
		}
	}
}
