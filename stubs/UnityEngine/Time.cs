/* Stand-in for UnityEngine.Time: frame time, advanced by EngineLoop.Step. */
namespace UnityEngine
{
    public static class Time
    {
        internal static float s_deltaTime;
        internal static float s_time;
        internal static int s_frameCount;

        public static float deltaTime { get { return s_deltaTime; } }
        public static float time { get { return s_time; } }
        public static int frameCount { get { return s_frameCount; } }
        /// <summary>
        /// Always 0.02 here; Unity lets scripts set it.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
    }
}
