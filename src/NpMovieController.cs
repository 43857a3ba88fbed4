/*
 * Plays a video file from the application-support folder through a Java video plugin and calls a
 * delegate when playback ends. Play stores the delegate and the caller's SynchronizationContext in
 * statics, then starts a thread that polls the plugin until it reports that playback has finished.
 */
using UnityEngine;

/// @ingroup group_movie
/// @brief 動画再生クラス

public class NpMovieController {
	
	static finishMovie finish;
	static System.Threading.SynchronizationContext mainContext;
	public delegate void finishMovie();

	static AndroidJavaClass plugin;
	static AndroidJavaObject currentActivity;
	static AndroidJavaClass player;
	
	/// @brief 動画を再生
	/// @param	path[in] : 動画のパス
	public static void Play(string path, bool isFinishButton,bool isSoundEnable, finishMovie finishMethod)
	{	
		
		NpDebugLogController.Log(path);
		
		string folderPath = NpDirectoryController.CreateAndGetApplicationSupport() ;
		// For path "intro.mp4" this gives the support folder followed by "/intro.mp4".
		string pathStr = folderPath + "/" + path;
		
		finish = finishMethod;
		// Captured on the calling thread so the finish callback can be posted back to it. If it is
		// null, the callback runs on the polling thread.
		mainContext = System.Threading.SynchronizationContext.Current;
		player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
		plugin = new AndroidJavaClass("jp.fennedor.neptune.plugin.video.NPVideoView");
		
		plugin.CallStatic("playVideo", pathStr, isFinishButton, isSoundEnable, currentActivity, currentActivity);
		
		System.Threading.Thread t = new System.Threading.Thread(executeMovieResult);
		
		t.Start();
	
	}
	
	private static void executeMovieResult()
	{
		AndroidJNI.AttachCurrentThread();	

		// 状態監視
		while( true ){
			
			bool isFinish = plugin.CallStatic<bool>("getIsPlayFinished");
			if(isFinish){
				
				// finish is posted to Unity's main thread when its context is available.
				finishMovie cb = finish;
				System.Threading.SynchronizationContext ctx = mainContext;
				if (ctx != null) ctx.Post(_ => cb(), null); else cb();
				break;
				
			}
		}
		AndroidJNI.DetachCurrentThread();						

	}
	
	// Androidのnative処理から呼ばれるcallback
	public static void callbackFinishMovie(string param )
	{
		
	}
	
}

public class MovieReceiverController : MonoBehaviour {
	
	void receiver(string param) {
		NpMovieController.callbackFinishMovie (param);
	}
	
}
