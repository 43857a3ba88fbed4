using UnityEngine;

/// <summary>
/// Writes color to the shared material every frame, so edits to color show on the next frame.
/// </summary>
public class GachaAnimationAlpha : MonoBehaviour {
	public Material material;
	public Color color;
	// Use this for initialization
	void Start (){
		color = new Color(1f, 1f, 1f, 1f);
	}
	
	
	// Update is called once per frame
	void Update (){
		material.color = color;

	}
}

public class GatchaFF : MonoBehaviour {
	public Camera cam;
	
	// Update is called once per frame
	void Update () {
		transform.LookAt(cam.transform);
	}
}
