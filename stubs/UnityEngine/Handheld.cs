// Stand-in for UnityEngine's Handheld activity indicator and AndroidActivityIndicatorStyle: prints the calls.
namespace UnityEngine
{
    public enum AndroidActivityIndicatorStyle { Large = 0 }

    /// <summary>
    /// Prints the call; unlike Unity, shows no indicator.
    /// </summary>
    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { System.Console.WriteLine("[Handheld] SetActivityIndicatorStyle " + style); }
        public static void StartActivityIndicator() { System.Console.WriteLine("[Handheld] StartActivityIndicator"); }
        public static void StopActivityIndicator() { System.Console.WriteLine("[Handheld] StopActivityIndicator"); }
    }
}
