/*
 * Wraps a Java push plugin behind static calls and routes its replies back to this component
 * through messages. InitPush stores the notification callback and gives the plugin the receiver's
 * GameObject name. SignUpPushNotification stores the success and error callbacks that the later
 * reply messages invoke. Every call rebuilds the plugin and player classes and fetches the current
 * activity afresh. Each callback slot keeps only the most recent registration.
 */
using UnityEngine;

/// <summary>
/// プッシュ通知コントロールクラス
/// <para>プラグインからの結果は ComponentRoot 上の本クラスへメッセージで届く</para>
/// </summary>
public class NpPushController : MonoBehaviour
{
	public delegate void GetPushCallback(string responseSt);
	public delegate void ServerSendSuccess();
	public delegate void ServerSendError();

	private static GetPushCallback pushCallback;
	private static ServerSendSuccess sendSuccess;
	private static ServerSendError sendError;

	private static AndroidJavaClass plugin;
	private static AndroidJavaClass player;
	private static AndroidJavaObject currentActivity;

	/// <summary>
	/// プッシュ通知の初期化
	/// </summary>
	/// <param name='senderId'>
	/// 送信者ID
	/// </param>
	/// <param name='serverUrl'>
	/// デバイストークンを登録するサーバのURL
	/// </param>
	/// <param name='apiCode'>
	/// 登録APIのコード
	/// </param>
	/// <param name='callback'>
	/// 通知受信時に呼ばれる
	/// </param>
	public static void InitPush(string senderId, string serverUrl, string apiCode, GetPushCallback callback)
	{
		pushCallback = callback;
		// The receiver is used only for its GameObject name, which the plugin is given so it can
		// address its replies.
		NpPushController receiver = NpComponentManager.GetComponent<NpPushController>();

		plugin = new AndroidJavaClass("jp.fennedor.neptune.plugin.push.NPPush");
		player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
		plugin.CallStatic("initPush", currentActivity, senderId, serverUrl, apiCode, receiver.gameObject.name);
	}

	/// <summary>
	/// 端末をプッシュ通知に登録し、デバイストークンをサーバへ送る
	/// </summary>
	public static void SignUpPushNotification(ServerSendSuccess success, ServerSendError error)
	{
		sendSuccess = success;
		sendError = error;
		plugin = new AndroidJavaClass("jp.fennedor.neptune.plugin.push.NPPush");
		player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
		plugin.CallStatic("signUpPushNotification", currentActivity);
	}

	/// <summary>
	/// アイコンのバッジ数を変更する
	/// </summary>
	public static void BadgeNumberChange(int badgeNumber)
	{
		// Like every other call here, this one does not rely on static fields filled by an earlier
		// call.
		plugin = new AndroidJavaClass("jp.fennedor.neptune.plugin.push.NPPush");
		player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
		plugin.CallStatic("badgeNumberChange", currentActivity, badgeNumber);
	}

	/// <summary>
	/// 予約済みのローカル通知を全て取り消す
	/// </summary>
	public static void CancelAllLocalNotifications()
	{
		plugin = new AndroidJavaClass("jp.fennedor.neptune.plugin.push.NPPush");
		player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
		plugin.CallStatic("cancelAllLocalNotifications", currentActivity);
	}

	/// <summary>
	/// ローカル通知を予約する
	/// </summary>
	/// <param name='message'>
	/// 通知文
	/// </param>
	/// <param name='badgeNumber'>
	/// 通知時のバッジ数
	/// </param>
	/// <param name='waitSec'>
	/// 通知までの秒数
	/// </param>
	public static void LocalPushSend(string message, int badgeNumber, int waitSec)
	{
		plugin = new AndroidJavaClass("jp.fennedor.neptune.plugin.push.NPPush");
		player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
		plugin.CallStatic("localPushSend", currentActivity, message, badgeNumber, waitSec);
	}

	// プラグインからのメッセージ: 通知受信
	void pushResponse(string responseSt)
	{
		// Called by name through a message, so renaming the method stops delivery. With no
		// callback registered, the notification is dropped.
		if (pushCallback != null) {
			pushCallback(responseSt);
		}
	}

	// プラグインからのメッセージ: デバイストークンのサーバ登録成功
	void sendServerSuccess(string responseSt)
	{
		// The response string is ignored, and only success itself is reported.
		if (sendSuccess != null) {
			sendSuccess();
		}
	}

	// プラグインからのメッセージ: デバイストークンのサーバ登録失敗
	void sendServerError(string responseSt)
	{
		// As with success, the response text is discarded and the error callback gets no details.
		if (sendError != null) {
			sendError();
		}
	}
}
