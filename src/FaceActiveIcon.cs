/*
 * Swaps a given exSprite to the sprite named pushName or unpushName through Ex2DUtil, for the
 * pressed and released look of an icon.
 */
using UnityEngine;

/// <summary>
/// 押下状態に応じてアイコンのスプライトを切り替える
/// </summary>
public class FaceActiveIcon : GameBehaviour {

	public string pushName;
	public string unpushName;

	protected void Awake()
	{
		
	}

	public void SetPushIcon( exSprite exsp )
	{
		Ex2DUtil.ChangeSpriteExSprite(exsp,pushName);
	}
	public void SetUnPushIcon( exSprite exsp )
	{
		Ex2DUtil.ChangeSpriteExSprite(exsp,unpushName);
	}
}
