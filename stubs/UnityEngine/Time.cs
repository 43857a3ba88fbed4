// Stand-in of the Unity engine: Time, advanced by EngineHost.Step.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get { return EngineHost.RealTime; } }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		internal static float maximumDeltaTime { get; } = 0.333333343f;
	}
}
