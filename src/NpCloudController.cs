/*
 * Bridges cloud save storage to Java methods on the current Android activity, which CloudInit
 * fetches and signs in with before any other call. Store and DelCloudData only issue their call
 * and return. GetCloudDataForAndroid requests a key, then polls the activity on a worker thread
 * until the data is ready and hands it to a stored delegate. Update keys arriving through
 * CloudReceiverController are forwarded to the static callback delegate.
 */
using UnityEngine;

using JsonFx.Json;

/// <summary>
/// クラウドコントロールクラス
/// </summary>
public class NpCloudController
{
	public delegate void updateCloudDataDelegate(string updateKey);
	public delegate void finishGetCloudData(string cloadData);
    /// <summary>
    /// Holds only one pending delegate, so a second GetCloudDataForAndroid call made before the
    /// first completes replaces it.
    /// </summary>
    private static finishGetCloudData finish;

	private static updateCloudDataDelegate callback;
    private static AndroidJavaObject currentActivity;
    private static AndroidJavaClass player;

	/// <summary>
	/// Clouds the init.
	/// </summary>
	public static void CloudInit (){
        // Sets currentActivity, which Store, DelCloudData and the fetch methods dereference, so
        // this must run first.
        player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call ("signIn");
    }
	
	/// <summary>
	/// Clouds the destory.
	/// </summary>
	public static void CloudDestory (){
	}
	
	/// <summary>
	/// Store the specified key and value.
	/// </summary>
	/// <param name='key'>
	/// Key.
	/// </param>
	/// <param name='value'>
	/// Value.
	/// </param>
	public static void Store(int key , string value) {
        currentActivity.Call("saveStateToCloud", key, value);
    }

	/// <summary>
	/// Gets the cloud Data.
	/// </summary>
	/// <param name='key'>
	/// Key.
	/// </param>
	public static string GetCloudData(int key){
        string result = string.Empty;
        currentActivity.Call("getStateFromCloud", key);
        return result;
    }

    public static void GetCloudDataForAndroid(int key, finishGetCloudData finishMethod)
    {
        currentActivity.Call("getStateFromCloud", key);
        // Stored before the thread starts, so the poller always sees the delegate for this
        // request.
        finish = finishMethod;
        System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(executeGetCloudDataResult));
        thread.Start();
    }
    
    private static void executeGetCloudDataResult(){
        // The worker thread must be attached to the JVM before it makes Java calls and detached
        // afterwards.
        AndroidJNI.AttachCurrentThread();
        // Polls with no delay or timeout, and finish runs on this worker thread, not on Unity's
        // main thread.
        while(true){
            NpDebugLogController.Log("executeGetCloudDataResult 実行中...");
            bool isFinish = currentActivity.Call<bool> ("getIsStateDataFinish");
            if (isFinish  == true)
            {
                finish(currentActivity.Call<string>("getStateDataWhenFinish"));
                break;
            }
        }
        AndroidJNI.DetachCurrentThread();
    }

	/// <summary>
	/// Dels the cloud data.
	/// </summary>
	/// <param name='key'>
	/// Key.
	/// </param>
	public static void DelCloudData(int key){
        currentActivity.Call("delStateToCloud", key);}

	public static void Synchronize(updateCloudDataDelegate method = null) {
    }

	public static void updateNotification(string updateKey){
		callback(updateKey);
	}
	
	private static bool GetIsCloudEnable() {
		bool retVal = false;
		return retVal;
	}
} 
