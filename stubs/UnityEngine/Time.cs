// Stand-in for Unity's Time (engine not available here): clocks advanced by EngineLoop in fixed frame steps,
// so that runs repeat.
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeAsDouble, unscaledTimeAsDouble;
        internal static float frameDelta;
        internal static bool inFixedStep;

        public static float time => (float)timeAsDouble;
        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDelta;
        public static float smoothDeltaTime => deltaTime;
        public static float unscaledDeltaTime => EngineLoop.FrameStep;
        public static float realtimeSinceStartup => (float)unscaledTimeAsDouble;
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }

        // Called by EngineLoop at the start of each frame.
        internal static void Advance()
        {
            frameCount++;
            frameDelta = EngineLoop.FrameStep * timeScale;
            timeAsDouble += frameDelta;
            unscaledTimeAsDouble += EngineLoop.FrameStep;
        }

        internal static void Reset()
        {
            timeAsDouble = unscaledTimeAsDouble = 0;
            frameDelta = 0f;
            inFixedStep = false;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
        }
    }
}
