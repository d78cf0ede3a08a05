// Stand-in for the Google Play Games plugin: an in-process platform where the local player signs in and the best score per leaderboard is kept.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration { }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        static PlayGamesPlatform instance;
        public static PlayGamesPlatform Instance => instance ?? (instance = new PlayGamesPlatform());

        readonly SortedDictionary<string, long> best = new SortedDictionary<string, long>();
        bool signedIn;

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => this;

        /// <summary>
        /// Always succeeds at once here; the real plugin runs a Google sign-in, which can fail.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            Console.WriteLine("[Social] Authenticate");
            signedIn = true;
            callback?.Invoke(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("[Social] ReportScore " + score + " " + board + (signedIn ? "" : ": not signed in"));
            if (signedIn && (!best.ContainsKey(board) || score > best[board])) best[board] = score;
            callback?.Invoke(signedIn);
        }

        /// <summary>
        /// Prints the kept bests instead of showing the leaderboard screen.
        /// </summary>
        public void ShowLeaderboardUI()
        {
            if (best.Count == 0) Console.WriteLine("[Social] Leaderboard: no scores");
            foreach (KeyValuePair<string, long> b in best) Console.WriteLine("[Social] Leaderboard " + b.Key + ": " + b.Value);
        }

        public void SignOut()
        {
            Console.WriteLine("[PlayGames] SignOut");
            signedIn = false;
        }
    }
}
