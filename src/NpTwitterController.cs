/*
 * Calls the static destroy method of a native Android plugin class, creating a new
 * AndroidJavaClass handle on every call.
 */
using UnityEngine;

/// <summary>
/// Twitterコントロールクラス
/// </summary>
public class NpTwitterController
{
	private static AndroidJavaClass plugin;

	/// <summary>
	/// Twitter連携の画面・セッションを破棄する
	/// </summary>
	public static void destroy()
	{
		plugin = new AndroidJavaClass("jp.fennedor.neptune.plugin.twitter.NPTwitter");
		plugin.CallStatic("destroy");
	}
}
