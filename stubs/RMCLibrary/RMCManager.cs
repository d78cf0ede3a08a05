// Stand-in for the RMC tournament client, with an in-process server that keeps what it was sent; env RMC_SERVER_REFUSE=1 makes the server refuse every score (an unreachable server).
using System;
using System.Collections.Generic;
using RMCLibrary.RMCSettings;

namespace RMCLibrary.RMCSettings
{
    public static class RMCConstants
    {
        public static class RMC_Code
        {
            public const int OK = 0, ProcessNone = 1, NeedRegistAction = 2, UpperVersion = 3, NeedLogin = 4;
            public const int BadRequest = -1, NotInited = -2, Unreachable = -3;
        }
    }
}

namespace RMCLibrary
{
    public class RMCManager
    {
        static RMCManager instance;
        public static RMCManager getInstance() => instance ?? (instance = new RMCManager());

        // What the server stand-in holds.
        public string registeredScheme;
        public readonly HashSet<string> initedApps = new HashSet<string>();
        public readonly List<KeyValuePair<string, int>> scores = new List<KeyValuePair<string, int>>();

        public void init() { Console.WriteLine("[RMC] init"); }

        public int rmc_app_regist(string urlScheme)
        {
            int r = RMCConstants.RMC_Code.BadRequest;
            if (!string.IsNullOrEmpty(urlScheme)) { registeredScheme = urlScheme; r = RMCConstants.RMC_Code.OK; }
            return Log("app_regist " + urlScheme, r);
        }

        public int rmc_app_init(string serverURL, string appID, string appVersionCode, string urlSchemeRMC)
        {
            int r = RMCConstants.RMC_Code.BadRequest;
            if (!string.IsNullOrEmpty(serverURL) && !string.IsNullOrEmpty(appID) && !string.IsNullOrEmpty(appVersionCode) && !string.IsNullOrEmpty(urlSchemeRMC))
            {
                initedApps.Add(serverURL + " " + appID);
                r = RMCConstants.RMC_Code.OK;
            }
            return Log("app_init " + appID, r);
        }

        public int rmc_app_score(string serverURL, string appID, string score)
        {
            int value;
            int r;
            if (Environment.GetEnvironmentVariable("RMC_SERVER_REFUSE") == "1") r = RMCConstants.RMC_Code.Unreachable;
            else if (!initedApps.Contains(serverURL + " " + appID)) r = RMCConstants.RMC_Code.NotInited;
            else if (!int.TryParse(score, out value)) r = RMCConstants.RMC_Code.BadRequest;
            else { scores.Add(new KeyValuePair<string, int>(appID, value)); r = RMCConstants.RMC_Code.OK; }
            return Log("app_score " + appID + " " + score, r);
        }

        static int Log(string call, int r)
        {
            Console.WriteLine("[RMC] " + call + " -> " + r);
            return r;
        }
    }
}
