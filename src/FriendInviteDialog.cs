/*
 * Dialog offering friend-invite options; its lifecycle overrides only defer to CommonDialog. The
 * shake button closes the dialog and then requests the UIMShakeTop screen, while the mail and
 * Twitter buttons only write a debug log.
 */
using UnityEngine;
using System;

public class FriendInviteDialog : CommonDialog
{
	public FriendInviteDialog()
	{
	}

	// 生成時にプレハブからのオーバーライド向けにAwakeがある場合はbase.Awake()を呼んでください
	protected override void Awake()
	{
		base.Awake ();
	}

	public void OnDestroy()
	{
	}

	// プレハブ上のオブジェクトをデフォルトから変更する処理等はこちらで記述してください。
	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
	}

	// 表示する情報を更新・設定したい場合はこちらで記述してください
	public override void Show(System.Action<int> f, float sizeX, float sizeY , float aT)
	{
		base.Show (f, sizeX, sizeY , aT);
	}

	// ダイアログ独自の更新処理を書く場合はこちらで記述してください
	protected override void Update()
	{
		base.Update();
	}

	public void Button_Shake()
	{
		// The dialog is closed before the screen request is made.
		ClosePanel(true);

		GUIMain.ReqScreen("UIMShakeTop", true);
	}

	public void Button_Mail()
	{
		Debug.Log("FRIEND_INVITE :MAIL!!");
	}

	public void Button_Twitter()
	{
		Debug.Log("FRIEND_INVITE :TWITTER!!");
	}
}
