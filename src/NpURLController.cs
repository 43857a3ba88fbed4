/*
 * Opens a URL or an app's store page by calling static Java plugin methods with the current
 * Android activity. Each method reloads the UnityPlayer class, the current activity and the plugin
 * class into the static fields. Because of that, no separate init call is needed, unlike
 * NpGallaryController and NpCloudController.
 */
using UnityEngine;
using System;

/// <summary>
/// URLコントロールクラス
/// </summary>
public class NpURLController 
{
    private static AndroidJavaClass plugin;
    private static AndroidJavaObject currentActivity;
    private static AndroidJavaClass player;
	/// <summary>
	/// 指定したURLへ処理を飛ばす
	/// </summary>
	/// <param name='urlString'>
	/// Url string.
	/// </param>
	public static void OpenUrl (string urlString){
        player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
        plugin = new AndroidJavaClass("jp.fennedor.neptune.plugin.etc.NPEtcetera");
        // urlString goes to openWeb unchanged; nothing on this side validates or encodes it.
        plugin.CallStatic ("openWeb", urlString, currentActivity);
    }
	
	/// <summary>
	/// アプリページ遷移
	/// <para>アプリIDを指定し、アプリのページに遷移する</para>
	/// </summary>
	/// <param name="applicationId">
	/// アプリケーションID
	/// </param>
	public static void OpenAppPageInAppStore(string applicationId) {
        player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
        plugin = new AndroidJavaClass("jp.fennedor.neptune.plugin.etc.NPEtcetera");
        // applicationId is passed to goToMarket unchanged, together with the freshly fetched
        // activity.
        plugin.CallStatic ("goToMarket", applicationId, currentActivity);
    }
	/// <summary>
	/// アプリページレビュー投稿遷移
	/// <para>アプリIDを指定し、アプリのレビュー投稿ページに遷移する</para>
	/// </summary>
	/// <param name="applicationId">
	/// アプリケーションID
	/// </param>
	public static void OpenReviewPageInAppStore(string applicationId) {
        player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
        plugin = new AndroidJavaClass("jp.fennedor.neptune.plugin.etc.NPEtcetera");
        plugin.CallStatic ("goToMarket", applicationId, currentActivity);
    }
	
	public static void OpenLINEApp(String text) {}
}
