// Stand-in for the SocialConnector share plugin: prints what would be shared.
public static class SocialConnector
{
    public static void Share(string text, string url) { System.Console.WriteLine("[SocialConnector] Share: " + text + " " + url); }
}
