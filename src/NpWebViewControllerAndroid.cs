/*
 * Drives a native Android web view through a Java plugin and relays its status strings to a C#
 * delegate. WebViewInit must run before the other plugin calls, since it sets plugin and
 * currentActivity. Statuses arrive through WebViewReceiverController at callbackStatus. A JSON
 * status tagged "Keyboard" opens the on-screen keyboard. Once that keyboard is done, UpdateCheck
 * turns the typed text and the remaining JSON fields into a query string and opens the page with
 * an OAuth header.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

public class NpWebViewController : MonoBehaviour {

	// this is a callback method type.
	public delegate void WebViewDelegate(string status);
		
	private static AndroidJavaClass plugin;
	
	static AndroidJavaObject currentActivity;
	static AndroidJavaClass player ;

	static TouchScreenKeyboard keyboard;
	public static string sendUrl;
	public static string sendHeader;
	public static Dictionary<string,string> paramDic;

	public static string inputKeyBoardStr = string.Empty;
	
	public static void UpdateCheck()
	{
		// Does nothing until a keyboard opened by callbackStatus reports done. After that, all
		// pending state is cleared whether the input was sent or cancelled.
		if(keyboard != null && keyboard.done ){

			if(keyboard.wasCanceled){
			}else{

				string inputStr = string.Empty;
				int loopCount = 0;

				// Builds key=value pairs joined by "&" in the dictionary's enumeration order,
				// putting the typed text wherever the value is "_". For {name:"_", id:"7"} and
				// typed "bob" this gives "name=bob&id=7".
				foreach(string key in paramDic.Keys){

					if(paramDic[key] == "_" ){
					inputStr += key + "=" + keyboard.text;
					}else{
					inputStr += key + "=" + paramDic[key];
					}
					
					loopCount++;
					if(loopCount != paramDic.Count ){
					inputStr += "&";
					}
				}

			// The header is generated for a GET of sendUrl with no extra parameters.
			string strHeader = NpOAuthController.genereateOAuthRequestHeaderString("GET", sendUrl, null);
			OpenWebView(sendUrl,strHeader,inputStr,callback);

			}

		paramDic = null;
		sendUrl = null;
		sendHeader = null;
		inputKeyBoardStr = string.Empty;

		// Clearing keyboard stops this block from running again on the next check.
		keyboard = null; // キーボードインリターンフラグクリアー

		}

	}

	/// <summary>
	/// ネイティブの WebViewを初期化
	/// </summary>
	public static void WebViewInit()
	{
		isInitAndroid = true;
		player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
		plugin = new AndroidJavaClass("jp.fennedor.neptune.plugin.web.NPWebView");
		plugin.CallStatic("init",currentActivity);
	}

	/// <summary>
	/// ネイティブの WebViewを終了
	/// </summary>
	public static void WebViewDestory()
	{
		// Only the flag is cleared; nothing is called on the Java side.
		isInitAndroid = false;
	}
	
	/// <summary>
	/// WebViewの大きさを調整する
	/// </summary>
	public static void WebViewRectSize(float x, float y, float width,float height)
	{
		// Each coordinate is truncated to an int, so 10.7 becomes 10.
		plugin.CallStatic("setPosition",(int)x, (int)y, (int)width, (int)height, currentActivity);
	}

	/// <summary>
	///urlのWebページを開くWebView
	/// </summary>
	public static void OpenWebView(string path, WebViewDelegate method)
	{
		
		// A null method keeps the callback set earlier. The receiver object is created once and
		// kept across scene loads.
		if(method != null){

			callback = method;
			
			if(receiver == null){
					
				receiver = new GameObject("_webViewReceiver");
				receiver.AddComponent(typeof(WebViewReceiverController));
				GameObject.DontDestroyOnLoad(receiver);
				
			}
		}

		plugin.CallStatic("loadUrl",path,null,null,currentActivity);
	}
	
	/// <summary>
	///urlのWebページを開くWebView
	/// </summary>
	public static void OpenWebView(string path, string header,string param ,WebViewDelegate method)
	{
		
		if(method != null){
			
			callback = method;
			
			if(receiver == null){
					
				receiver = new GameObject("_webViewReceiver");
				receiver.AddComponent(typeof(WebViewReceiverController));
				GameObject.DontDestroyOnLoad(receiver);
				
			}
		}
		
		if (param == null)	{
			plugin.CallStatic("loadUrl",path,header,null,currentActivity);
		}else{
			plugin.CallStatic("loadUrl",path,header,param,currentActivity);
		}
	
	}

	/// <summary>
	///  WebViewを閉じる
	/// </summary>
	public static void CloseWebView()
	{
		plugin.CallStatic("unLoadUrl",currentActivity);
	}

	/// <summary>
	///  WebViewをリロードしなおす
	/// </summary>
	public static void ReLoadWebView()
	{
		plugin.CallStatic("reLoadUrl",currentActivity);
	}

	public static void IsBoundWebView(bool isBound)
	{
	}

	public static void IsScrollWebView(bool isScroll)
	{
	}

	public static void RemoveAllChache()
	{
	}
	
	public static void IsHiddenWebView(bool isHidden)
	{
		plugin.CallStatic("isHiddenWebView",isHidden, currentActivity);
	}

	static bool isInitAndroid = false;

	/// <summary>
	///  WebViewが初期化されているか否か
	/// </summary>
	public static bool IsInitialized()
	{
		bool isInitialize = false;
		isInitialize = isInitAndroid;
		return isInitialize;
	}
	
	/// <summary>
	/// Androidのnative処理から呼ばれるcallback
	/// </summary>	
	public static void callbackStatus(string status )
	{ 
		// With no callback registered, the status is ignored completely and no keyboard opens.
		if(callback != null){
			
			// "success" and "error" pass through unparsed; any other status is read as a JSON
			// object of string values.
			if(status == "success" || status == "error"){
				
			}else{

				// androidはここから下を通る

				Dictionary<string,string> urlDic = JsonFx.Json.JsonReader.Deserialize<Dictionary<string,string>>(status);
				if(urlDic.ContainsKey("Tag") && urlDic["Tag"] == "Keyboard"){	

					if( urlDic.ContainsKey("Url")){
						sendUrl = "http://game.example/" + urlDic["Url"];
					}

					// paramDic is the same dictionary as urlDic, so removing Url and Tag leaves
					// only the fields that UpdateCheck sends as parameters.
					paramDic = urlDic;
					if(paramDic.ContainsKey("Url")){
						paramDic.Remove("Url");
					}
					
					if(paramDic.ContainsKey("Tag")){
						paramDic.Remove("Tag");
					}

					// Starts with inputKeyBoardStr as its text, with autocorrection on, a single
					// line and no secure entry.
					keyboard = TouchScreenKeyboard.Open(inputKeyBoardStr, TouchScreenKeyboardType.Default,true,false,false,false,"");

				}

			}
					
			// The callback receives the raw status string in every branch.
			callback(status);	
			
		}
		

	}
	
	/// <summary>
	/// Androidのnative処理から呼ばれるcallback
	/// スキームをキャッチしたとき用
	/// </summary>	
	public static void schemeCatch(string param )
	{
		if(callback != null){

			callback(param);	

		}

	}
	
	static WebViewDelegate callback;
	
	// シーンを跨いでも、値を持ち続けるように保存
	static GameObject receiver;

}

public class WebViewReceiverController : MonoBehaviour {

	/// <summary>
	/// Each method forwards its string to the matching static handler in NpWebViewController.
	/// </summary>
	void receiver(string status) {
		NpWebViewController.callbackStatus (status);
	}
	
	void receiverSchemeCatch(string param) {
		NpWebViewController.schemeCatch (param);
	}

}
