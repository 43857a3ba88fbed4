// Stand-in of the game maker's Android plug-ins that the Np* bridges reach through the engine's Android
// bridge (Java classes jp.fennedor.neptune.plugin.*: the web view, the browser and store links, the mail
// form, the video player, push notifications) and of UnityPlayer.UnitySendMessage, by which they answer: there is no phone
// here. The web view loads its page over HTTP and answers "success" (or an error event) to its receiver;
// the browser, store and mail form keep what they were asked to show; a video plays for a second; a
// push sign-up answers success with a device token.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

/// <summary>
/// UnityPlayer.UnitySendMessage: a plug-in's answer, sent to a named object on the main thread at the
/// next frame, as on the phone.
/// </summary>
[AndroidJavaStandIn("com.unity3d.player.UnityPlayer")]
public class UnityPlayer
{
	public static void UnitySendMessage(string objectName, string methodName, string message)
	{
		NativeAnswers.Post(() => {
			GameObject go = GameObject.Find(objectName);
			if (go == null) {
				Debug.LogError("UnitySendMessage: no object " + objectName);
				return;
			}
			go.SendMessage(methodName, message);
		});
	}
}

/// <summary>
/// The plug-ins' side of the main thread: the answers they post run at the next frame.
/// </summary>
public class NativeAnswers : MonoBehaviour
{
	static readonly List<Action> posted = new List<Action>();
	static NativeAnswers instance;

	public static void Post(Action answer)
	{
		lock (posted) posted.Add(answer);
	}

	// made by a plug-in call on the main thread, kept across scenes
	public static void Ensure()
	{
		if (instance != null) return;
		GameObject go = new GameObject("_nativeAnswers");
		instance = go.AddComponent<NativeAnswers>();
		DontDestroyOnLoad(go);
	}

	void Update()
	{
		List<Action> now;
		lock (posted) { now = new List<Action>(posted); posted.Clear(); }
		foreach (Action a in now) a();
	}
}

/// <summary>
/// The web view (NPWebView): loadUrl loads the page (through the engine's WWW, so it reaches the server
/// stand-in), logs its text and answers its receiver "_webViewReceiver" with "success", or with an error event
/// {"Tag":"Error","Code":status} when the page does not load.
/// </summary>
[AndroidJavaStandIn("jp.fennedor.neptune.plugin.web.NPWebView")]
public class NPWebView
{
	public static string url;
	public static string page;
	public static bool hidden;
	public static int x, y, width, height;

	public static void init(object activity) { NativeAnswers.Ensure(); }
	public static void setPosition(int px, int py, int w, int h, object activity) { x = px; y = py; width = w; height = h; }
	public static void isHiddenWebView(bool isHidden, object activity) { hidden = isHidden; }
	public static void unLoadUrl(object activity) { url = null; page = null; }
	public static void reLoadUrl(object activity) { if (url != null) loadUrl(url, null, null, activity); }

	public static void loadUrl(string path, string header, string param, object activity)
	{
		NativeAnswers.Ensure();
		url = param == null ? path : path + (path.Contains("?") ? "&" : "?") + param;
		Debug.Log("NPWebView loadUrl " + url);
		Hashtable headers = new Hashtable();
		if (!string.IsNullOrEmpty(header)) headers["Authorization"] = header;
		WWW www = new WWW(url, null, headers);
		string loading = url;
		NativeAnswers.Post(() => Wait(www, loading));
	}

	static void Wait(WWW www, string loading)
	{
		if (!www.isDone) {
			NativeAnswers.Post(() => Wait(www, loading));
			return;
		}
		if (loading != url) return;		// another page was asked for meanwhile
		page = www.text;
		Debug.Log("NPWebView page " + System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(page ?? "", "</(h1|li)>", " |"), "<[^>]*>", "").Trim());	// what the page shows
		string answer = www.error == null ? "success" : "{\"Tag\":\"Error\",\"Code\":\"" + www.error.Split(' ')[0] + "\"}";
		Debug.Log("NPWebView answer " + answer);
		UnityPlayer.UnitySendMessage("_webViewReceiver", "receiver", answer);
	}
}

/// <summary>
/// The browser and the store (NPEtcetera): the page or store entry asked for is kept, nothing opens.
/// </summary>
[AndroidJavaStandIn("jp.fennedor.neptune.plugin.etc.NPEtcetera")]
public class NPEtcetera
{
	public static string openedUrl;
	public static string marketId;

	public static void openWeb(string urlString, object activity)
	{
		openedUrl = urlString;
		Debug.Log("NPEtcetera openWeb " + urlString);
	}

	public static void goToMarket(string applicationId, object activity)
	{
		marketId = applicationId;
		Debug.Log("NPEtcetera goToMarket " + applicationId);
	}
}

/// <summary>
/// The mail form (NPMail): the address, title and text it was filled with are kept, nothing is sent.
/// </summary>
[AndroidJavaStandIn("jp.fennedor.neptune.plugin.mail.NPMail")]
public class NPMail
{
	public static string to, title, text;

	public static void getMailer(object activity, string address, string mailTitle, string message)
	{
		to = address;
		title = mailTitle;
		text = message;
		Debug.Log("NPMail getMailer " + address + " / " + mailTitle);
	}
}

/// <summary>
/// The video player (NPVideoView): playVideo keeps the file asked for; getIsPlayFinished answers true
/// once the video has played for a second (a wall-clock second: it is asked from the bridge's own thread).
/// </summary>
[AndroidJavaStandIn("jp.fennedor.neptune.plugin.video.NPVideoView")]
public class NPVideoView
{
	public const double SECONDS = 1.0;
	public static string path;
	static readonly Stopwatch playing = new Stopwatch();

	public static void playVideo(string videoPath, bool isFinishButton, bool isSoundEnable, object activity, object receiver)
	{
		path = videoPath;
		Debug.Log("NPVideoView playVideo " + videoPath);
		playing.Restart();
	}

	public static bool getIsPlayFinished()
	{
		if (playing.IsRunning && playing.Elapsed.TotalSeconds >= SECONDS) {
			playing.Reset();
			return true;
		}
		return false;
	}
}

/// <summary>
/// Push notifications (NPPush): initPush keeps the receiver's name; signing up gives the device a token
/// and answers the receiver "sendServerSuccess" (no push service is reached); local notifications
/// asked for are kept, none is shown.
/// </summary>
[AndroidJavaStandIn("jp.fennedor.neptune.plugin.push.NPPush")]
public class NPPush
{
	public static string receiver, serverUrl, apiCode, deviceToken;
	public static int badge;
	public static readonly List<string> localPushes = new List<string>();

	public static void initPush(object activity, string senderId, string url, string code, string receiverName)
	{
		NativeAnswers.Ensure();
		serverUrl = url;
		apiCode = code;
		receiver = receiverName;
	}

	public static void signUpPushNotification(object activity)
	{
		NativeAnswers.Ensure();
		deviceToken = Guid.NewGuid().ToString("N");
		if (receiver != null) UnityPlayer.UnitySendMessage(receiver, "sendServerSuccess", deviceToken);
	}

	public static void badgeNumberChange(object activity, int badgeNumber) { badge = badgeNumber; }
	public static void cancelAllLocalNotifications(object activity) { localPushes.Clear(); }

	public static void localPushSend(object activity, string message, int badgeNumber, int waitSec)
	{
		localPushes.Add(waitSec + "s: " + message);
		Debug.Log("NPPush localPushSend in " + waitSec + "s: " + message);
	}
}
