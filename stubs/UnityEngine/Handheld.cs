// Stand-in for UnityEngine's Handheld activity indicator and AndroidActivityIndicatorStyle: prints the calls.
namespace UnityEngine
{
    public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { System.Console.WriteLine("[Handheld] SetActivityIndicatorStyle " + style); }
        public static void StartActivityIndicator() { System.Console.WriteLine("[Handheld] StartActivityIndicator"); }
        public static void StopActivityIndicator() { System.Console.WriteLine("[Handheld] StopActivityIndicator"); }
    }
}
