/*
 * A battle-history row that acts on release. If the touch ends less than 20 units from where it
 * began, it passes colosseumData to GUIScreenBattleHistory.ListPartsAutoSelected; drawing is
 * inherited.
 */
using UnityEngine;
using JsonFx.Json;

public class GUIListPartsBattleHistoryAuto : GUIListPartsBattleHistoryBase
{	
	/// <summary>
	/// タッチ終了（当たり判定内で離された場合、flag == true）
	/// </summary>
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{
		if(!activeCollider)
			return;
		nowPostion = pos;
		
		base.OnTouchEnded(touch, pos, flag);
		Vector2 dist = beganPostion - pos;
		float dis = dist.magnitude;
		if(dis < 20.0f )
		{
			// 毎回判定をする
			GUIScreenBattleHistory.ListPartsAutoSelected(colosseumData);
		}
	}
	
	/// <summary>
	/// GUIの表示
	/// </summary>
	public override void ShowGUI()
	{
		base.ShowGUI();
	}
}
