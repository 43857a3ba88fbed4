/*
 * Moves to the screen named by goScreen through GUIMain.GoScreen when released with flag set;
 * Escape while GUIMain.finishDialog is true goes to the same goScreen.
 */
using UnityEngine;

/// <summary>
/// 指定したスクリーンに遷移するボタン制御
/// </summary>
[AddComponentMenu("GUI/Button Go")]
public class GUIButtonGo :GUICollider {
	public		string		goScreen					= string.Empty;

	#region 継承
	public override void OnTouchEnded( Touch touch, Vector2 pos, bool flag )
	{
		base.OnTouchEnded ( touch, pos, flag );
		if( flag )
		{
			GUIMain.GoScreen( goScreen, true );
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
				GUIMain.GoScreen(goScreen,true);
			}
		}
	}

}
