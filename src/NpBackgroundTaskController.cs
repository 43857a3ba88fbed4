/*
 * Static calls for starting and ending a background task; neither body does anything.
 */
using UnityEngine;

/**
 * バックグラウンドタスク処理
 */
 
public class NpBackgroundTaskController {
    public static void callNative_requestStartBackgroundTask(string gameObjectName = null, string functionName = null) {
	}

    public static void callNative_endBackgroundTask(){
	}
}
