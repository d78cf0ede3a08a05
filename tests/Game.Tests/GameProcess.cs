using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the built example as a player starts the app, feeds it a command script, and reads what it prints
// and the PlayerPrefs file it wrote. One fresh process per run, since the game keeps much in static fields.
public class GameProcess
{
    public readonly string PrefsPath = Path.Combine(Path.GetTempPath(), "bowling-" + Guid.NewGuid().ToString("N") + ".prefs");
    public string Output = "";

    // From the boot through Title's Start button to stage select.
    public const string ToStageSelect = "wait 2;click Start Button;wait 2;";

    // A flick, then the waits and the taps on its messages that see the throw out to the next ball.
    public static string Flick(string drag) => drag + ";wait 5;tap 320 900;wait 1;tap 320 900;wait 3;";

    public static int Count(string o, string s) => o.Split(s).Length - 1;

    public string Run(string script, string lang = "en_US.UTF-8", string refuse = null)
    {
        string dir = AppContext.BaseDirectory;
        var info = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
            WorkingDirectory = Path.GetTempPath(),
        };
        info.ArgumentList.Add("exec");
        info.ArgumentList.Add("--runtimeconfig");
        info.ArgumentList.Add(Path.Combine(dir, "Game.Tests.runtimeconfig.json"));
        info.ArgumentList.Add(Path.Combine(dir, "Example.dll"));
        info.Environment["UNITY_PLAYERPREFS"] = PrefsPath;
        info.Environment["LANG"] = lang;
        if (refuse != null) info.Environment["RMC_SERVER_REFUSE"] = refuse;
        using (Process p = Process.Start(info))
        {
            var output = p.StandardOutput.ReadToEndAsync();
            p.StandardInput.Write(script.Replace(";", "\n"));
            p.StandardInput.Close();
            Assert.True(p.WaitForExit(300000), "the game did not end");
            Output = output.Result;
        }
        Assert.DoesNotContain("ERROR", Output);
        return Output;
    }

    // Asserts that the parts stand in the output in this order.
    public static void Ordered(string o, params string[] parts)
    {
        int at = 0;
        foreach (string p in parts)
        {
            int i = o.IndexOf(p, at, StringComparison.Ordinal);
            Assert.True(i >= 0, "missing in order: " + p);
            at = i + p.Length;
        }
    }

    public Dictionary<string, string> Prefs()
    {
        var prefs = new Dictionary<string, string>();
        if (File.Exists(PrefsPath))
            foreach (string line in File.ReadAllLines(PrefsPath))
            {
                string[] p = line.Split('\t');
                if (p.Length == 3) prefs[p[0]] = p[2];
            }
        return prefs;
    }

    public string Pref(string key)
    {
        string value;
        return Prefs().TryGetValue(key, out value) ? value : null;
    }
}
