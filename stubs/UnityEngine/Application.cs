// Stand-in of the Unity engine: Application (paths, platform, version, Quit, LoadLevel, log callback).
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }

	public enum SystemLanguage { English = 10, Japanese = 22 }

	public enum ThreadPriority { Low = 0, Normal = 2, High = 4 }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		static LogCallback logHandler;

		public static string persistentDataPath { get { return EngineHost.PersistentDataPath; } }
		public static string dataPath { get { return Path.GetFullPath(Path.Combine(EngineHost.ResourcesPath, "..")); } }
		/// <summary>
		/// Always Android here, while Unity reports the platform the game runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Japanese;
		public static int targetFrameRate { get; set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";

		public static void Quit() { EngineHost.QuitRequested = true; }

		// the level loads at the end of the frame: objects not kept by DontDestroyOnLoad go, then EngineHost.LoadLevelHandler
		public static void LoadLevel(string name) { EngineHost.RequestLevel(name); }
		public static AsyncOperation LoadLevelAsync(string name) { LoadLevel(name); return new AsyncOperation(); }

		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		/// <summary>
		/// Writes no file here, unlike Unity, which saves a PNG.
		/// </summary>
		public static void CaptureScreenshot(string filename) { }

		public static void RegisterLogCallback(LogCallback handler) { logHandler = handler; }
		[ThreadStatic] static bool inLog;
		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			if (inLog) return;
			inLog = true;
			try
			{
				logHandler?.Invoke(condition, stackTrace, type);
			}
			finally { inLog = false; }
		}
	}
}
