/*
 * Keeps the first instance across scene loads; any later copy destroys its whole GameObject.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour {
	public static DontDestroyOnLoad instance = null;
	void Awake () {

		if (null == instance) {
			instance = this;
			DontDestroyOnLoad (this.gameObject); 
		}
		else {
			Destroy (this.gameObject);
		}
	}
}
