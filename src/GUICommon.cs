using UnityEngine;

/// <summary>
/// 共通レイアウトの画面・ビューの基本クラス (一覧画面、複数ページ画面、ヘッダーなど)。
/// 画面として GUIMain に切り替えられるよう GUIScreen を継承する。
/// OnDestroy は継承先が (GUICommon)this から呼べるよう public にしている。
/// </summary>
public class GUICommon : GUIScreen
{
	public new virtual void OnDestroy ()
	{
		base.OnDestroy ();
	}
}
