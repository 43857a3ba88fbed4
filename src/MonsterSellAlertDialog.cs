using UnityEngine;

/// <summary>
/// レアなモンスターなどを売ろうとした時の確認のダイアログ。閉じた時の値はボタンの番号 (EnumSelBtn)。
/// </summary>
public class MonsterSellAlertDialog : CommonDialog
{
	public enum EnumSelBtn
	{
		SelBtn_OK = 0,
	}
}
