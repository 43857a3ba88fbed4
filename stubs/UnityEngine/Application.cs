// Stand-in of the Unity engine: Application (paths, platform, version, Quit, LoadLevel, log callback).
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
		WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WP8Player = 20
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = 18
	}

	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }
	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		static LogCallback logHandler;

		public static string persistentDataPath { get { return EngineHost.PersistentDataPath; } }
		public static string temporaryCachePath { get { var p = Path.Combine(EngineHost.PersistentDataPath, "cache"); Directory.CreateDirectory(p); return p; } }
		public static string dataPath { get { return Path.GetFullPath(Path.Combine(EngineHost.ResourcesPath, "..")); } }
		public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return true; } }
		public static bool isPlaying { get { return true; } }
		public static bool isLoadingLevel { get; internal set; }
		public static string version { get; set; } = "1.0.0";
		public static string unityVersion { get { return "4.6.0f3"; } }
		public static string bundleIdentifier { get; set; } = "jp.game";
		public static string productName { get; set; } = "Game";
		public static string companyName { get; set; } = "";
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Japanese;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; }
		public static int levelCount { get { return 1; } }

		public static void Quit() { EngineHost.QuitRequested = true; }
		public static void CancelQuit() { EngineHost.QuitRequested = false; }

		// the level loads at the end of the frame: objects not kept by DontDestroyOnLoad go, then EngineHost.LoadLevelHandler
		public static void LoadLevel(string name) { EngineHost.RequestLevel(name); }
		public static void LoadLevel(int index) { EngineHost.RequestLevel(index.ToString()); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			EngineHost.RequestLevel(name);
			return EngineHost.pendingLevelOperation = new AsyncOperation();
		}
		public static AsyncOperation LoadLevelAsync(int index) { return LoadLevelAsync(index.ToString()); }

		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		public static void CaptureScreenshot(string filename) { }
		public static void CaptureScreenshot(string filename, int superSize) { }

		public static void RegisterLogCallback(LogCallback handler) { logHandler = handler; }
		public static void RegisterLogCallbackThreaded(LogCallback handler) { logHandler = handler; }
		public static event LogCallback logMessageReceived;
		[ThreadStatic] static bool inLog;
		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			if (inLog) return;
			inLog = true;
			try
			{
				logHandler?.Invoke(condition, stackTrace, type);
				logMessageReceived?.Invoke(condition, stackTrace, type);
			}
			finally { inLog = false; }
		}
	}
}
