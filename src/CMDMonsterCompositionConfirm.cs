using UnityEngine;

/// <summary>
/// 強化 (合成) を始めるかの確認のダイアログ。閉じた時に押されたボタン (EnumSelBtn) を OnCloseIdx に残す。
/// </summary>
public class CMDMonsterCompositionConfirm : CommonDialog
{
	public enum EnumSelBtn
	{
		SelBtn_OK = 0,
	}

	/// <summary>
	/// 最後に閉じた時のボタン。まだ閉じていなければ -1。
	/// </summary>
	public static int OnCloseIdx = -1;

	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT)
	{
		OnCloseIdx = -1;
		base.Show(f, sizeX, sizeY, aT);
	}

	protected override void WindowClosed()
	{
		base.WindowClosed();
		OnCloseIdx = returnVal;
	}
}
