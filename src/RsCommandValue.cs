/// <summary>
/// NGUI のボタン (UIButtonTween.commandValue) が押された時にダイアログへ渡す値。
/// ダイアログは閉じた時にこの値をコールバックに返す。
/// </summary>
public static class RsCommandValue
{
	public const int None = 0;
	public const int OK = 1;
	public const int Cancel = 2;
	public const int NG = 3;
}
