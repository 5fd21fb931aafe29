// Stand-in for Unity's Time: simulated, advanced by Engine by a fixed step each frame.
namespace UnityEngine
{
    public static class Time
    {
        static float _time, _real, _levelStart;
        static int _frames;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float maximumDeltaTime = 0.3333333f;

        public static float time { get { return _time; } }
        public static float deltaTime { get { return Engine.FrameStep * timeScale; } }
        /// <summary>
        /// Unlike Unity's, this is not smoothed; it equals deltaTime every frame.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float unscaledDeltaTime { get { return Engine.FrameStep; } }
        public static float unscaledTime { get { return _real; } }
        public static float realtimeSinceStartup { get { return _real; } }
        public static float timeSinceLevelLoad { get { return _time - _levelStart; } }
        public static int frameCount { get { return _frames; } }

        internal static void Advance()
        {
            _frames++;
            _time += deltaTime;
            _real += Engine.FrameStep;
        }
        internal static void OnLevelLoaded() { _levelStart = _time; }
        internal static void Reset() { _time = 0f; _real = 0f; _levelStart = 0f; _frames = 0; timeScale = 1f; }
    }
}
