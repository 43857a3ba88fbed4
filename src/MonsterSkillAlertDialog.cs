using UnityEngine;

/// <summary>
/// スキルのレベルが上がらない素材で強化しようとした時の確認のダイアログ。閉じた時の値はボタンの番号 (EnumSelBtn)。
/// </summary>
public class MonsterSkillAlertDialog : CommonDialog
{
	public enum EnumSelBtn
	{
		SelBtn_OK = 0,
	}
}
