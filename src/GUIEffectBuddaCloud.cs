/*
 * Sways a cloud sideways around its starting x and gently pulses its tint, with random speeds and
 * sway distance chosen for each instance.
 */
using UnityEngine;

public class GUIEffectBuddaCloud : MonoBehaviour {
	private GameObject goMist;
	private float BaseX;
	private Material mat;
	
	public bool running = true;
	
	private float elapsed;
	
	private float alphRandSpeed = 0.1f;
	private float grayRandSpeed = 0.1f;
	private float moveRandSpeed = 0.1f;
	private float jigXDist = 15f;
	
	void Start () {
		goMist = gameObject;
		alphRandSpeed = Random.Range(0.1f,0.5f);
		grayRandSpeed = Random.Range(0.7f,1f);
		// The int overload of Random.Range gives a whole number from 3 to 9.
		jigXDist = Random.Range(3,10);
		moveRandSpeed = 0.1f;
		
		BaseX = goMist.transform.localPosition.x;
		// The material is copied so that tint changes stay on this instance instead of the shared
		// material.
		mat = new Material(goMist.renderer.sharedMaterial);
		goMist.renderer.material = mat;
	}
	
	// Update is called once per frame
	void Update () {
		if(!running) { return; }
		elapsed += Time.deltaTime;
		
		// Alpha swings between 0.38 and 0.62.
		float alph = 0.5f + Mathf.Sin( alphRandSpeed * elapsed ) * 0.12f;
		mat.SetColor("_TintColor", new Color(grayRandSpeed,grayRandSpeed,grayRandSpeed,alph) );
		
		float jig = Mathf.Sin( moveRandSpeed * elapsed ) * jigXDist;
		Util.SetLocalX(goMist.transform, BaseX + jig);
	}
}
