// Part of the engine stand-in (stubs/UnityEngine): Time. Simulated: StandIn.RunFrame advances it by
// StandIn.FrameDelta each frame, whatever the wall clock says.
namespace UnityEngine
{
    public sealed class Time
    {
        internal static double s_time, s_unscaledTime, s_fixedTime;
        internal static float s_deltaTime, s_unscaledDeltaTime;
        internal static int s_frameCount;
        internal static bool s_inFixedUpdate;
        static float s_timeScale = 1f;

        public static float time { get { return (float)(s_inFixedUpdate ? s_fixedTime : s_time); } }
        public static float deltaTime { get { return s_inFixedUpdate ? fixedDeltaTime : s_deltaTime; } }
        public static float unscaledTime { get { return (float)s_unscaledTime; } }
        public static float unscaledDeltaTime { get { return s_unscaledDeltaTime; } }
        /// <summary>
        /// This follows the simulated unscaled time here, unlike Unity, where it reads the real
        /// clock since startup whatever the frames.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)s_unscaledTime; } }
        public static float fixedTime { get { return (float)s_fixedTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get { return s_frameCount; } }

        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = value < 0f ? 0f : value; }
        }

        internal static void Advance(float dt)
        {
            s_frameCount++;
            s_unscaledDeltaTime = dt;
            s_unscaledTime += dt;
            s_deltaTime = dt * s_timeScale;
            s_time += s_deltaTime;
        }

        internal static void Reset()
        {
            s_time = s_unscaledTime = s_fixedTime = 0;
            s_deltaTime = s_unscaledDeltaTime = 0f;
            s_frameCount = 0;
            s_inFixedUpdate = false;
            s_timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
