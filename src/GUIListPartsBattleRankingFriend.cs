/*
 * Treats a touch that ends less than 20 units from its start as a tap, and passes this row's
 * colosseumData to the ranking screen as a friend selection.
 */
using UnityEngine;

public class GUIListPartsBattleRankingFriend : GUIListPartsBattleRankingBase
{
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)		{	if (!activeCollider) {	return; }
		nowPostion = pos;
		base.OnTouchEnded(touch, pos, flag);

		Vector2 diffPos = beganPostion - pos;
		float distance = diffPos.magnitude;
		if( distance < 20f )
		{
			GUIScreenBattleRanking.ListPartsFriendSelected( colosseumData );
		}
	}

	public override void			ShowGUI()
	{
		base.ShowGUI();
	}
}
