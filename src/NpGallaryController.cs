/*
 * Drives an Android gallery plugin for picking an image and for saving a screenshot into the
 * gallery, using the activity and plugin class that GallaryInit must load first. Each request
 * starts a native action, then starts a worker thread that polls the plugin until it reports
 * completion. The worker passes the result to a delegate on that same thread. Screenshot saving
 * shares savePath and screenshotSaveFlg between the caller and the worker.
 */
using UnityEngine;
using System;
using System.Threading;

/// <summary>
/// ギャラリークラス
/// </summary>
public class NpGallaryController
{
    public delegate void finishSelect(string imagePath);
    private static finishSelect finish;
    private static AndroidJavaClass plugin;
    private static AndroidJavaObject currentActivity;
    private static AndroidJavaClass player;

    /// <summary>
    /// Galleries the init.
    /// </summary>
    public static void GallaryInit(){
        player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
        plugin = new AndroidJavaClass("jp.fennedor.neptune.plugin.etc.NPGallary");
    }

    /// <summary>
    /// Galleries the destroy.
    /// </summary>
    public static void GalleryDestroy(){}
    private static string savePath = string.Empty;
    /// <summary>
    /// Stays false until the worker has handed the file to the plugin, which makes the worker call
    /// saveImage only once.
    /// </summary>
    public static bool screenshotSaveFlg = false;

    public static void SaveScreenShot(string fileName, Action<bool> callback)
    {
        // The worker waits for a file at this path, so the path must match where CaptureScreenshot
        // writes fileName.
        savePath = Application.persistentDataPath + "/" + fileName;
        screenshotSaveFlg = false;
        Application.CaptureScreenshot(fileName);

        NpDebugLogController.Log (savePath);
        Thread thread = new Thread (() => {
            WaitUntilFinishedWriting(callback);
        });
        thread.Start ();
    }

    private static void WaitUntilFinishedWriting(Action<bool> callback){
        AndroidJNI.AttachCurrentThread ();
        while (true) {
            // Nothing happens until the capture file exists, because CaptureScreenshot writes it
            // asynchronously.
            if (System.IO.File.Exists (savePath)) {
                if (screenshotSaveFlg == false) {
                    NpDebugLogController.Log (">>>> Temporary Screenshot have been Written.");
                    plugin.CallStatic ("saveImage", savePath, currentActivity);
                    screenshotSaveFlg = true;
                } else {
                    // Second phase: after saveImage, poll until the plugin finishes, then pass its
                    // success flag to callback.
                    bool isFinish = plugin.CallStatic<bool> ("getIsSaveFinished");
                    if (isFinish == true) {
                        if (callback != null)
                        {
                            callback.Invoke(plugin.CallStatic<bool> ("getIsSuccessSave"));
                        }
                        break;
                    }
                }
            }
        }
        AndroidJNI.DetachCurrentThread ();
    }

    public static void OpenGallary(finishSelect finishMethod){
        // There is one shared delegate, so a second OpenGallary call made before the first pick
        // finishes overwrites it.
        finish = finishMethod;
        plugin.CallStatic ("selectImage",currentActivity);
        Thread thread = new Thread (new ThreadStart(executeRequestResult));
        thread.Start ();
    }

    private static void executeRequestResult(){
        NpDebugLogController.Log ("executeRequestResult");
        AndroidJNI.AttachCurrentThread ();
        while (true) {
            bool isFinish = plugin.CallStatic<bool> ("getIsSelectedFinished");
            if (isFinish == true) {
                string path = plugin.CallStatic<string> ("getSelectedImagePath");
                finish (path);
                break;
            }
        }
        AndroidJNI.DetachCurrentThread ();
    }
}
