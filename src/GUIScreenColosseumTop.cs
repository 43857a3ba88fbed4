using UnityEngine;

/// <summary>
/// コロシアムのトップ画面。m_bReturnNotFromWorld はワールド選択以外 (リーグや対戦の画面) から
/// 戻ってきた印。
/// </summary>
public class GUIScreenColosseumTop : GUIScreenStageCommon
{
	public static GUIScreenColosseumTop instance;

	public static bool m_bReturnNotFromWorld = false;

	protected override void Awake()
	{
		instance = this;
		base.Awake();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		if (instance == this) {
			instance = null;
		}
	}

	/// <summary>
	/// 対戦ボタン (prefab の配線): 対戦方法選択 (UIColosseumSelect、その戻るボタンがここへ戻る) へ。
	/// </summary>
	public void ButtonBattle()
	{
		GUIMain.ReqScreen("UIColosseumSelect", true);
	}

	/// <summary>
	/// 後始末をしてから、このフレームのうちに自分を消す。
	/// </summary>
	public void Destroy2()
	{
		OnDestroy();
		DestroyImmediate(gameObject);
	}
}
