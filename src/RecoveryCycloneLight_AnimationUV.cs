/*
 * Scrolls the material's main texture sideways every frame, wrapping its x offset between 0 and 1.
 */
using UnityEngine;

public class RecoveryCycloneLight_AnimationUV : MonoBehaviour {

	private float speed =-0.3f;
	
	void Start () {
		
	}
	
	void Update () {
		
		Vector2 savedOffset = renderer.material.mainTextureOffset;
		savedOffset.x += speed* Time.deltaTime;
		if( renderer.material.mainTextureOffset.x >1f){
			savedOffset.x = 0f;
		}
		// Speed is negative, so the offset falls and this branch wraps it back to 1.
		if( renderer.material.mainTextureOffset.x < 0){
			savedOffset.x = 1f;
		}
		renderer.material.mainTextureOffset = savedOffset;
	}
}
