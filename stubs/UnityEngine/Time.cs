// Stands in for the game engine: frame time (Time), scaled and unscaled, advanced by EngineHost.RunFrame.
namespace UnityEngine
{
	public static class Time
	{
		internal static int s_frameCount;
		internal static double s_time;
		internal static float s_deltaTime;
		internal static float s_unscaledDeltaTime;
		internal static double s_fixedTime;
		internal static bool s_inFixedStep;
		private static double s_realTimeAtStart;
		private static float s_timeScale = 1f;

		// Inside FixedUpdate, deltaTime is the fixed step.
		public static float deltaTime { get { return s_inFixedStep ? fixedDeltaTime : s_deltaTime; } }
		public static float unscaledDeltaTime { get { return s_unscaledDeltaTime; } }
		public static float time { get { return s_inFixedStep ? (float)s_fixedTime : (float)s_time; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		/// <summary>
		/// Unity exposes maximumDeltaTime as a settable property with this same default, but here
		/// it is a fixed internal constant.
		/// </summary>
		internal const float maximumDeltaTime = 1f / 3f;
		public static int frameCount { get { return s_frameCount; } }
		public static float realtimeSinceStartup { get { return (float)(EngineHost.RealTime - s_realTimeAtStart); } }

		public static float timeScale
		{
			get { return s_timeScale; }
			set
			{
				if (value < 0f) throw new System.ArgumentException("Time.timeScale is out of range. The value cannot be negative.");
				s_timeScale = value;
			}
		}

		internal static void ResetClock()
		{
			s_frameCount = 0;
			s_time = s_fixedTime = 0;
			s_deltaTime = s_unscaledDeltaTime = 0f;
			s_timeScale = 1f;
			fixedDeltaTime = 0.02f;
			s_realTimeAtStart = EngineHost.RealTime;
		}
	}
}
