// Stand-in of the Unity engine: the immediate-mode GUI (GUI, GUILayout, GUIStyle) and Profiler; nothing is drawn and no button is ever pressed.
namespace UnityEngine
{
	public class GUIStyle
	{
		public GUIStyleState normal { get; set; } = new GUIStyleState();
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; } = Color.black;
	}

	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static void Box(Rect position, string text) { }
		public static bool Button(Rect position, string text) { return false; }
		/// <summary>
		/// Returns the text it was given, so the field never changes here; Unity returns the text
		/// after the user's edits.
		/// </summary>
		public static string TextField(Rect position, string text) { return text; }
	}

	public static class GUILayout
	{
		public static void Label(string text) { }
		public static void Label(string text, GUIStyle style) { }
		public static bool Button(string text) { return false; }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginVertical() { }
		public static void EndVertical() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition) { return scrollPosition; }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical) { return scrollPosition; }
		public static void EndScrollView() { }
	}

	// the process's own memory stands in for the engine's counters
	public static class Profiler
	{
		public static uint GetTotalAllocatedMemory() { return (uint)System.GC.GetTotalMemory(false); }
		public static uint GetTotalReservedMemory() { return (uint)System.Math.Min(uint.MaxValue, System.Diagnostics.Process.GetCurrentProcess().WorkingSet64); }
		public static uint GetMonoUsedSize() { return (uint)System.GC.GetTotalMemory(false); }
		public static uint GetMonoHeapSize() { return (uint)System.GC.GetTotalMemory(false); }
	}
}
