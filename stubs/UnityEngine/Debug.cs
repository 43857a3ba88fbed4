// Stand-in of the Unity engine: Debug, writing to the console (standard output), and the log callback.
using System;

namespace UnityEngine
{
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }

		static void Write(LogType type, object message, string stackTrace = null)
		{
			var text = message == null ? "Null" : message.ToString();
			Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
			Application.RaiseLog(text, stackTrace ?? "", type);
		}

		public static void Log(object message) { Write(LogType.Log, message); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		// the exception and the script's frames, without those of the engine's reflection calls
		internal static void LogException(Exception exception, Object context)
		{
			var lines = exception.ToString().Split('\n');
			var text = string.Join("\n", Array.FindAll(lines, l => !l.Contains("(wrapper managed-to-native)") && !l.Contains(" System.Reflection.")));
			Write(LogType.Exception, text, exception.StackTrace);
		}
		public static void Break() { }
	}
}
