/*
 * Opens the map screen through GUIMain.GoMapScreen when released with flag set, or on Escape while
 * GUIMain.finishDialog is true.
 */
using UnityEngine;

/// <summary>
/// マップ画面に遷移するボタン制御
/// </summary>
[AddComponentMenu("GUI/Button GoMap")]
public class GUIButtonGoMapScreen : GUICollider
{
	#region 継承
	public override void OnTouchEnded( Touch touch, Vector2 pos, bool flag )
	{
		base.OnTouchEnded( touch, pos, flag );
		if( flag ){
			GUIMain.GoMapScreen();
		}
	}
	#endregion
	#region Mono
	public void Update()
	{
		//	戻るキーでも同じ処理を行う
		if( Input.GetKeyDown(KeyCode.Escape) )
		{
			if( GUIMain.finishDialog )
			{
				GUIMain.GoMapScreen();
			}
		}
	}
	#endregion
}
