/*
 * Scrolls the sprite's texture sideways by adding scrollSpeed to the material's main texture
 * offset every frame.
 */
using UnityEngine;

public class TextureScroll : MonoBehaviour
{
	[SerializeField]
	private	float		scrollSpeed = 0.001f;
	private	float 	scrollOffset;
	exSprite exsp;
	
	void Awake()
	{
		exsp = gameObject.GetComponent<exSprite>();
	}
	
	void Update()
	{
		// The speed is per frame, not per second. At 0.001 the offset reaches 1, one texture
		// width, after 1000 frames.
		scrollOffset += scrollSpeed;
		exsp.renderer.material.mainTextureOffset = new Vector2( scrollOffset, 0 );
	}
}
