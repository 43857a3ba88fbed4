/*
 * Flashes a sprite: alpha rises from 0 to maxAlpha and falls back over flashTime, then waits
 * intervalWait before the next flash.
 */
using UnityEngine;

public class GUIEffectFlashAlpha : MonoBehaviour {
	
	private float elapsed;
	private float interval;
	private exSprite img;
	
	public float intervalWait = 2f;
	public float flashTime = 0.3f;
	public float maxAlpha = 0.7f;
	
	public bool running = true;
	
	void Start () {
		elapsed = 0;
		img = GetComponent<exSprite>();
		Color bcol = img.color;
		bcol.a = 0;
		img.color = bcol;
        running = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(!running) { return; }
		if(interval <= 0){
			if(elapsed < flashTime){
				Color bcol = img.color;
				// Half a sine wave: with flashTime 0.3 and maxAlpha 0.7, alpha reaches 0.7 at 0.15
				// s and is near 0 at both ends.
				bcol.a = Mathf.Sin( (elapsed/flashTime) *3.1415927f) * maxAlpha;
				img.color = bcol;
			}else{
				interval = intervalWait;
				elapsed = 0;
			}
			elapsed += Time.deltaTime;
		}else{
			interval -= Time.deltaTime;
		}
	}
}
