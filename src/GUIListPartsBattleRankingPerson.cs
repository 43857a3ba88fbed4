/*
 * Treats a release less than 20 units from the touch start as a tap, and passes this row's
 * colosseumData to the ranking screen as a person selection. A longer move, such as a scroll drag,
 * selects nothing.
 */
using UnityEngine;

public class GUIListPartsBattleRankingPerson : GUIListPartsBattleRankingBase
{
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)		{	if (!activeCollider) {	return; }
		nowPostion = pos;
		base.OnTouchEnded(touch, pos, flag);

		Vector2 diffPos = beganPostion - pos;
		float distance = diffPos.magnitude;
		if( distance < 20f )
		{
			GUIScreenBattleRanking.ListPartsPersonSelected( colosseumData );
		}
	}

	public override void			ShowGUI()
	{
		base.ShowGUI();
	}
}
