/*
 * Reads the screen's aspect ratio once in Awake, then removes this component.
 */
using UnityEngine;

public class PanelResizer : MonoBehaviour {
	public float AdjustMentSize = 0.05f; 
	// Use this for initialization
	void Awake () {
		float aspect = (float)Screen.width/(float)Screen.height;
		aspect += 0.4f;
		Destroy(this);
	}
}
