/*
 * Goes back one screen through GUIMain when the button is released with flag set, or when Escape
 * is pressed while GUIMain.finishDialog is true; each instance polls Escape on its own.
 */
using UnityEngine;

/// <summary>
/// 一つ前のスクリーンに戻るボタン制御
/// </summary>
[AddComponentMenu("GUI/Button Back")]
public class GUIButtonBack : GUICollider
{

	#region 継承
	public override void OnTouchEnded( Touch touch, Vector2 pos, bool flag )
	{
		base.OnTouchEnded( touch, pos, flag );
		if( flag )
		{
			GUIMain.BackScreen( true );
		}
	}
	#endregion

	public void Update()
	{
		//	戻るキーでも同じ処理を行う
		if( Input.GetKeyDown(KeyCode.Escape) )
		{
			if( GUIMain.finishDialog )
			{
				GUIMain.BackScreen(true);
			}
		}
	}

}
