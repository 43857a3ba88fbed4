/// <summary>
/// 共通ダイアログのボタンの番号 (ダイアログが閉じた時に返す値)。CommonDialog.SELECT_TYPE と同じ並び。
/// </summary>
public enum eCOMMON_BUTTON
{
	YES = 0,
}
