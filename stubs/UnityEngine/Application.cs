// Stand-in for UnityEngine's Application, Time, Screen, QualitySettings and SystemLanguage (a phone, simulated time).
using System;

namespace UnityEngine
{
    public enum SystemLanguage { English = 10, Japanese = 22 }

    public static class Application
    {
        public static bool isEditor => false;
        public static int targetFrameRate { get; set; } = -1;
        public static SystemLanguage systemLanguage =>
            (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ja") ? SystemLanguage.Japanese : SystemLanguage.English;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    public static class Time
    {
        internal static bool inFixed;
        /// <summary>
        /// In this stub the step is fixed at 1/targetFrameRate, or 1/60 s when no rate is set;
        /// Unity measures the real frame time.
        /// </summary>
        public static float deltaTime => inFixed ? fixedDeltaTime : 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time => (float)Engine.Clock;
    }

    public static class Screen
    {
        public static int width => 640;
        public static int height => 1136;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }
}
