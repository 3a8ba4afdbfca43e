// Stand-in for Unity's Time: game time on a fixed frame step of 1/60 s, scaled by timeScale.
namespace UnityEngine
{
    public class Time
    {
        public static float time { get { return (float)Engine.s_Time; } }
        public static float deltaTime { get { return (float)Engine.s_DeltaTime; } }
        public static float unscaledTime { get { return (float)Engine.s_UnscaledTime; } }
        public static float unscaledDeltaTime { get { return (float)Engine.s_UnscaledDeltaTime; } }
        /// <summary>
        /// In this stub this is the same frame-step clock as unscaledTime. Unity's value is
        /// wall-clock time and keeps advancing within a frame.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)Engine.s_UnscaledTime; } }
        public static float timeSinceLevelLoad { get { return (float)(Engine.s_Time - Engine.s_LevelLoadTime); } }
        public static int frameCount { get { return Engine.s_FrameCount; } }

        public static float timeScale
        {
            get { return Engine.s_TimeScale; }
            set { Engine.s_TimeScale = value < 0f ? 0f : value; }
        }
    }
}
