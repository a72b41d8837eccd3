// Stand-in for the Unity engine: Time. Frames are fixed steps of Engine.FrameTime, so the clock is deterministic
// (realtimeSinceStartup follows the frames, not the wall clock).
namespace UnityEngine
{
	public static class Time
	{
		internal static double s_Time;
		internal static double s_UnscaledTime;
		internal static float s_DeltaTime = 1f / 30f;
		internal static float s_UnscaledDeltaTime = 1f / 30f;
		internal static int s_FrameCount;
		static float s_TimeScale = 1f;

		public static float deltaTime
		{
			get { return s_DeltaTime; }
		}

		public static float unscaledDeltaTime
		{
			get { return s_UnscaledDeltaTime; }
		}

		public static float time
		{
			get { return (float)s_Time; }
		}

		public static float realtimeSinceStartup
		{
			get { return (float)s_UnscaledTime; }
		}

		public static float timeScale
		{
			get { return s_TimeScale; }
			// Any value is stored here, negative included, whereas Unity rejects a time scale
			// outside its allowed range with an error.
			set { s_TimeScale = value; }
		}

		public static int frameCount
		{
			get { return s_FrameCount; }
		}

		internal static void BeginFrame(float frameTime)
		{
			s_FrameCount++;
			s_UnscaledDeltaTime = frameTime;
			s_DeltaTime = frameTime * s_TimeScale;
			s_UnscaledTime += s_UnscaledDeltaTime;
			s_Time += s_DeltaTime;
		}

		internal static void Reset(float frameTime)
		{
			s_Time = 0;
			s_UnscaledTime = 0;
			s_FrameCount = 0;
			s_TimeScale = 1f;
			s_UnscaledDeltaTime = frameTime;
			s_DeltaTime = frameTime;
		}
	}
}
