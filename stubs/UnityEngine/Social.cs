// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms: Social delegates to the active platform (GooglePlayGames sets it); with none, sign-in and reports fail.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    /// <summary>
    /// Unity's ISocialPlatform also declares members such as LoadScores, ReportProgress and
    /// ShowAchievementsUI, but this stub keeps only these three.
    /// </summary>
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        class NoPlatform : ISocialPlatform, ILocalUser
        {
            public ILocalUser localUser => this;
            public void Authenticate(Action<bool> callback) { Console.WriteLine("[Social] Authenticate: no platform"); callback?.Invoke(false); }
            public void ReportScore(long score, string board, Action<bool> callback) { Console.WriteLine("[Social] ReportScore " + score + " " + board + ": no platform"); callback?.Invoke(false); }
            public void ShowLeaderboardUI() { Console.WriteLine("[Social] Leaderboard: no platform"); }
        }

        static ISocialPlatform active;
        public static ISocialPlatform Active { get { return active ?? (active = new NoPlatform()); } set { active = value; } }
        public static ILocalUser localUser => Active.localUser;
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }
}
