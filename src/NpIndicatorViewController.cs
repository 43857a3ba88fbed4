/*
 * Shows and removes a native loading indicator through a Java plugin, passing the current
 * activity. Each call builds fresh Java handles, so neither method depends on the other having
 * run.
 */
using UnityEngine;

public class NpIndicatorViewController {

	public enum INDICATOR_TYPE{

		INDICATOR_TYPE_WHITE = 0,		//!< インジケータを白で表示
		INDICATOR_TYPE_GRAY = 1,		//!< インジケータをグレーで表示
	}

	static 	AndroidJavaClass plugin;
	static 	AndroidJavaClass player;
	static AndroidJavaObject currentActivity;

	public static void AddIndicator( int type, float heightPercent)
	{	
		plugin = new AndroidJavaClass("jp.fennedor.neptune.plugin.etc.NPIndicator");
		player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
		// Only the activity and heightPercent are passed to the Java side.
		plugin.CallStatic("AddIndicator", currentActivity, heightPercent);

	}
	
	public static void RemoveIndicator()
	{	
		plugin = new AndroidJavaClass("jp.fennedor.neptune.plugin.etc.NPIndicator");
		player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
		plugin.CallStatic("RemoveIndicator", currentActivity);
	}
}
