/*
 * Wraps an Android Java device plugin to read the OS version, free storage, SD card state, a
 * platform string, the app version and a device ID, and runs a back-key confirmation popup. Each
 * getter builds fresh Java handles, so no setup call has to come first. The popup flow runs from
 * pushBackKey through Popup to a background thread that polls the plugin for the user's answer and
 * clears isPushBackKey on cancel, which lets the popup open again.
 */
using UnityEngine;

public class NpDeviceInfoController : MonoBehaviour {
	
    static AndroidJavaClass plugin = null;

	/// <summary>
	/// These values match the codes that executeGetCancelKey reads from getIsCancelKey: 0 while
	/// waiting, 1 for OK and 2 for cancel.
	/// </summary>
	public enum DEVICE_POPUP_STATE{

		POPUP_INIT   = 0,
		POPUP_OK   	= 1,
		POPUP_CANCEL = 2

	}
	
	
	static AndroidJavaClass player;
	static AndroidJavaObject currentActivity;
	
	/// <summary>
	/// Set once the popup is shown and cleared only by cancelBackKey. Input.GetKey stays true on
	/// every frame the key is held, and this flag stops those frames from opening more popups; an
	/// OK answer leaves it set.
	/// </summary>
	public static bool isPushBackKey;
	static System.Threading.ThreadStart cw;

	// OSのバージョンを取得
	public static string GetOSVersion()
	{
		
		string OSVersion = string.Empty;
		
		plugin = new AndroidJavaClass("jp.fennedor.neptune.plugin.etc.NPDevice");
		OSVersion = plugin.CallStatic<string>("getDeviceOSVersion");
		
		return OSVersion;
	}
	
	public static float GetFreeStorageSpace()
	{
		float freeSpace = 0;
		
		plugin = new AndroidJavaClass("jp.fennedor.neptune.plugin.etc.NPDevice");
		string length = plugin.CallStatic<string>("getFreeStorageSpace");
		// float.Parse uses the current culture and throws if the plugin returns null or a
		// non-numeric string.
		freeSpace = float.Parse(length);
		
		return freeSpace;
	
	}
	
	public static float GetFreeStorageSpaceForSDCard()
	{
		float freeSpace = 0;
		
		plugin = new AndroidJavaClass("jp.fennedor.neptune.plugin.etc.NPDevice");
		string length = plugin.CallStatic<string>("getFreeStorageSpaceForSDCard");
		freeSpace = float.Parse(length);

		return freeSpace;
	}
	
	public static bool GetIsSDCardEnable()
	{
		bool SDCardValid = false;
		
		plugin = new AndroidJavaClass("jp.fennedor.neptune.plugin.etc.NPDevice");
		SDCardValid = plugin.CallStatic<bool>("getIsSDCardEnable");

		return SDCardValid;
	}
	
	public static string GetPlatform()
	{
		string apnNet = string.Empty;
		
		plugin = new AndroidJavaClass("jp.fennedor.neptune.plugin.etc.NPDevice");
		apnNet = plugin.CallStatic<string>("getPlatform");

		return apnNet;
	}
	
	
	
	public static string GetAppVersion()
	{
		string AppVersion = string.Empty;
		
		plugin = new AndroidJavaClass("jp.fennedor.neptune.plugin.etc.NPDevice");
		
		player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
		AppVersion = plugin.CallStatic<string>("getVersion", currentActivity);

		return AppVersion;
	}

	public static string GetLocaleLanguageAndCountry()
	{
		
		string localeLan = string.Empty;
		
		return localeLan;
	}
	
	public static string GetLocaleLanguageCode()
	{
		
		string localeLan = string.Empty;
		
		return localeLan;
	
	}

	public static string GetLocaleCountryCode()
	{
		
		string localeCou= string.Empty;

		return localeCou;
	}
	
	public static void pushBackKey(string title,string message){
	  
		// Mainctrlに入て、ハードウェアバックキー
		if(Application.platform == RuntimePlatform.Android ){
			
			// 検査
			if(Input.GetKey(KeyCode.Home) || Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Menu) ){

				if(!isPushBackKey){

					Popup(title, message);
					isPushBackKey = true;

				}
			}
		}
	}
	
	public static void cancelBackKey(){
		
		isPushBackKey = false;
		
	}
	
	public static void DeviceExit()
	{
		Application.Quit();
	}
	
	// デバイスごとにユニークなGUIDを入手する関数
	public static string GetGuid()
	{
		string guid = string.Empty;
		
		player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
		
		// getGuid is called on the activity object itself, not on the plugin class.
		guid = currentActivity.Call<string>("getGuid");
		
		return guid;
	}
	
	//////////////////////////
	// Android独自メソッド　　//
	public static void Popup(string title,string message){
		
		plugin = new AndroidJavaClass("jp.fennedor.neptune.plugin.etc.NPDevice");
		player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
		
		plugin.CallStatic("popup", currentActivity, title, message);
		
		// The answer is awaited on another thread so the caller returns at once; that thread reads
		// the static plugin assigned just above.
		System.Threading.Thread t = new System.Threading.Thread(() => {
			executeGetCancelKey();
		});
		
		t.Start();

	}

	// ポップアップの結果を監視
	private static void executeGetCancelKey(){
		
		// A thread started from C# must attach to the JVM before it makes Java calls, and it
		// detaches before it ends.
		AndroidJNI.AttachCurrentThread();
		while( true ){
			// Polls without pausing until the plugin reports 1 or 2; any other value keeps the
			// loop running.
			int frag = plugin.CallStatic<int>("getIsCancelKey");
			if( frag == 1 ){ // OK
				break;
			}
			if( frag == 2 ){ // キャンセル
				cancelBackKey();
				break;
			}
		}
		
		// 取ったら0に戻す
		plugin.CallStatic("setIsCancelKey", 0);
		AndroidJNI.DetachCurrentThread();

	}
	
}
