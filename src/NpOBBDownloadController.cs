/*
 * Bridges to the Android activity. Start caches the UnityPlayer class and the current activity in
 * statics; ReceiverSuccess logs the path and calls finishObbDownload on that activity.
 */
using UnityEngine;

public class NpOBBDownloadController : MonoBehaviour {
	private static AndroidJavaClass player;
	private static AndroidJavaObject currentActivity;

	void Start()
	{
		player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
	}
	
	/// <summary>
	/// Obb setup successed
	/// </summary>
	void ReceiverSuccess(string path) {
		Debug.Log ("DownloadSuccess : " + path);
		currentActivity.Call("finishObbDownload");
	}
}
