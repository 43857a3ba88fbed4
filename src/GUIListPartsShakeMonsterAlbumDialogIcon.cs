/*
 * When its collider is active, this icon entry records touch start and end positions, redraws
 * through ShowGUI and passes each touch on to the base list-part handling.
 */
using UnityEngine;

public class GUIListPartsShakeMonsterAlbumDialogIcon : GUIListPart
{
   	protected Vector2	nowPostion;			//!< 現在の位置
	protected Vector2	beganPostion;		//!< タッチ開始位置

	//	タッチ開始処理
	public override void OnTouchBegan(Touch touch, Vector2 pos)
	{
		if(!activeCollider){return;}

		ShowGUI();
		nowPostion = pos;
		beganPostion = pos;

		base.OnTouchBegan(touch, pos);
	}

	//	タッチ終了処理
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{
		if(!activeCollider){return;}

		ShowGUI();
		nowPostion = pos;
		base.OnTouchEnded(touch, pos, flag);
	
	}

    
}
