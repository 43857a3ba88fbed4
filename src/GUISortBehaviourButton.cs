using UnityEngine;

/// <summary>
/// モンスター一覧の並べ替えボタン。押すと並べ替えのダイアログ (CMDSortDialog) を開く。
/// どのモンスターを一覧に出すか (monsterSelectBehaviour) と、小さい順か (Sort_StoL) は
/// 一覧の画面とダイアログが共に使う。
/// </summary>
public class GUISortBehaviourButton : GUICollider
{
	public static MonsterSelectBehaviour monsterSelectBehaviour = MonsterSelectBehaviour.All;

	/// <summary>
	/// true なら小さい順、false なら大きい順。
	/// </summary>
	public static bool Sort_StoL = false;

	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{
		base.OnTouchEnded(touch, pos, flag);
		if (flag) {
			GUIMain.ShowCommonDialog(null, "CMDSortDialog", true);
		}
	}
}
