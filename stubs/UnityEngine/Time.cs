// Stand-in for UnityEngine.Time (Unity engine): frame length, scaled and unscaled time, the fixed step.
namespace UnityEngine
{
    public static class Time
    {
        static float frameDelta;
        internal static bool inFixedStep;
        internal static float realtimeSinceStartupInternal;

        public static float timeScale = 1f;

        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDelta * timeScale;

        public static float unscaledDeltaTime => frameDelta;

        /// <summary>
        /// Fixed at 0.02 and read-only here; Unity lets it be set.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;

        public static float time { get; private set; }

        internal static void BeginFrame(float dt)
        {
            frameDelta = dt;
            time += dt * timeScale;
            realtimeSinceStartupInternal += dt;
        }

        internal static void Reset()
        {
            frameDelta = 0f;
            time = 0f;
            realtimeSinceStartupInternal = 0f;
            timeScale = 1f;
        }
    }
}
