/*
 * Opens the device mail composer through a Java mail plugin with a preset address, subject and
 * body. The callback goes into the public static sendMailFinish, so only the most recent caller's
 * callback is kept.
 */
using UnityEngine;

/// @ingroup group_mail
/// @brief メーラーのポップアップ処理クラス

public class NpSendMailController{

	static AndroidJavaClass plugin;
		
	static AndroidJavaClass player;
	static AndroidJavaObject currentActivity;

	/// <summary>
	/// Codes in the 200 range are outcomes the user chose; codes in the 400 range are failures.
	/// </summary>
	public enum SENDMAIL_STATE
	{ 
		SENDMAIL_STATE_NONE	      		=  0,		//!< Mailを送信せずに終了
		SENDMAIL_STATE_SENT	      		= 200,		//!< Mailを送信
		SENDMAIL_STATE_SAVED	    	= 201,		//!< Mailを下書きに保存
		SENDMAIL_STATE_CANCELLED    	= 202,		//!< Mail作成をキャンセル
		
		SENDMAIL_STATE_FAILED	    	= 400,		//!< 送信失敗
		SENDMAIL_STATE_NO_MAILACCOUNT	= 401,		//!< Mailアカウント未設定
	} ;


	public delegate void sendMailFinishDelegate(int state);
	public static sendMailFinishDelegate sendMailFinish;

	/// @brief メーラーのポップアップを呼び出すメソッド
	///
	/// @param[in] string アドレス
	/// @param[in] string メールタイトル
	/// @param[in] string メール本文
	/// @param[in] callbackするメソッドへの参照
	public static void OpenMailForm(string addres, string mailTitle, string message ,sendMailFinishDelegate callbackMethod)
	{									
		plugin = new AndroidJavaClass("jp.fennedor.neptune.plugin.mail.NPMail");
		player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
		
		sendMailFinish = callbackMethod;
		plugin.CallStatic("getMailer", currentActivity, addres, mailTitle, message);
	}

	private static void WaitUntilFinishedSendMail()
	{
	}


}
