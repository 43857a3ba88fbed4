/*
 * Instance returns the cached T, or else searches the scene for one, caches it, and warns when
 * none is found.
 */
using UnityEngine;

public class Singleton<T> : GameBehaviour where T : Singleton<T>
{
	protected static T instance;
		
	public static T Instance {
		get {
			if(instance == null) {
				instance = (T) FindObjectOfType(typeof(T));
				if (instance == null) {
					Debug.LogWarning("An instance of " + typeof(T) + " is needed in the scene, but there is none.");
				}
			}
			return instance;
		}
	}
}
