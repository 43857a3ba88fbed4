/*
 * Keeps one shared ComponentRoot GameObject and returns a single component of each requested type
 * on it, adding that component on first request.
 */
using UnityEngine;

public class NpComponentManager
{
	private static GameObject s_scriptRoot;

	static NpComponentManager() {
		if (NpComponentManager.s_scriptRoot == null) {
			NpComponentManager.s_scriptRoot = new GameObject("ComponentRoot");
		}
	}

	public static T GetComponent<T>() where T : Component {
		// A destroyed root compares equal to null, so it is recreated here.
		if (NpComponentManager.s_scriptRoot == null) {
			NpComponentManager.s_scriptRoot = new GameObject("ComponentRoot");
		}

		T obj = NpComponentManager.s_scriptRoot.GetComponent<T>();
		if (obj == null) {
			obj = (T)NpComponentManager.s_scriptRoot.AddComponent<T>();
		}
		return obj;
	}
}
