/*
 * Yes/no style dialog whose texts come from static fields that must be set before Show is called.
 * InitChild runs once per prefab child transform and caches the title, message, yes and no text
 * components by object name. Show then copies the static strings into whichever of those
 * components were found. The static friendData is reset to null when any instance is destroyed.
 */
using UnityEngine;
using System;

public class FriendListDialog : CommonDialog
{
	/// <summary>
	/// yesMessage
	/// </summary>
	public static string yesStr;
	
	/// <summary>
	/// noMessage
	/// </summary>
	public static string noStr;
	
	/// <summary>
	/// Message
	/// </summary>
	public static string messageStr;
	
	/// <summary>
	/// TitleMessage
	/// </summary>
	public static string titleStr;

	/// <summary>
	/// ウィンドウ情報
	/// </summary>
	public static userFriendData friendData = null;

	#region private
	//ライフ情報
	GameObject goLightInfoParent = null;
	GameObject goLightInfo = null;
	
	// メッセージテキスト
	private GameStringsFont messageText = null;
	
	/// [Title]タイトルテキスト
	private GameStringsFont titleText = null;
	
	/// [YES]テキスト
	private GameStringsFont yesText = null;
	
	/// [NO]テキスト
	private GameStringsFont noText = null;
	#endregion
	
	public FriendListDialog()
	{
	}
	
	// 生成時にプレハブからのオーバーライド向けにAwakeがある場合はbase.Awake()を呼んでください
	protected override void Awake()
	{
		base.Awake ();
	}
	
	private void OnDestroy()
	{
		base.OnDestroy();

		friendData = null;
	}
	
	// プレハブ上のオブジェクトをデフォルトから変更する処理等はこちらで記述してください。
	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
		
		// PlayerLightInfo has no null guard, so a later child with that name replaces the stored
		// parent. The text names keep their first match because of their null checks.
		if ("PlayerLightInfo" == tran.name)
		{//PlayerLightInfo
			goLightInfoParent = tran.gameObject;
		
		} else if ( titleText == null && tran.name == "TitleFont")
		{//[Title]タイトル
			titleText = tran.GetComponent<GameStringsFont>();

		} else if ( yesText == null && tran.name == "COMMONDIALOGUI_YES")
		{//[YES]
			yesText = tran.GetComponent<GameStringsFont>();

		} else if ( noText == null && tran.name == "COMMONDIALOGUI_NO")
		{//[NO]
			noText = tran.GetComponent<GameStringsFont>();

		} else if ( messageText == null && tran.name == "Message")
		{//メッセージ
			messageText = tran.GetComponent<GameStringsFont>();
		}
	}
	
	// 表示する情報を更新・設定したい場合はこちらで記述してください
	public override void Show(System.Action<int> f, float sizeX, float sizeY , float aT)
	{
		base.Show (f, sizeX, sizeY , aT);
			
		// Each label is written only if InitChild found it, so a prefab missing one of these
		// children is skipped without error.
		if( null != messageText )
		{
			messageText.text = messageStr;
		}
	
		if( null != titleText )
		{
			titleText.text = titleStr;
		}
	
		if( null != yesText )
		{
			yesText.text = yesStr;
		}
	
		if( null != noText )
		{
			noText.text = noStr;
		}
		
		if( null != goLightInfoParent
		&&  null != goLightInfo )
		{
			GameObject.Destroy( goLightInfo );
		}
	}
}
