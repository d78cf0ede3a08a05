// Stand-in for UnityEngine's Debug (lines to stdout) and Random (seeded, repeatable).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static string Str(object m) => m == null ? "Null" : m.ToString();
        public static void Log(object message) => Console.WriteLine(Str(message));
        public static void LogError(object message) => Console.WriteLine("ERROR: " + Str(message));
    }

    public static class Random
    {
        /// <summary>
        /// Fixed seed gives the same sequence every run, unlike Unity.
        /// </summary>
        static readonly System.Random rng = new System.Random(1);
        public static float value => (float)rng.NextDouble();
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }
}
