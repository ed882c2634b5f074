// Stand-in for the Unity engine's Social API; with GooglePlayGames it is one sign-in and leaderboard stand-in.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Records scores and achievement progress in memory and logs them instead of reaching a social
    /// platform, unlike Unity, and every callback runs at once with true.
    /// </summary>
    public static class Social
    {
        internal static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        internal static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

        public static LocalUser localUser = new LocalUser();

        // keeps each leaderboard's best score
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            long best;
            if (!scores.TryGetValue(board, out best) || score > best)
                scores[board] = score;
            Debug.Log("Leaderboard " + board + ": score " + score);
            callback(true);
        }

        public static void ReportProgress(string achievement, double progress, Action<bool> callback)
        {
            achievements[achievement] = progress;
            Debug.Log("Achievement " + achievement + ": " + progress + "%");
            callback(true);
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("Achievements screen:");
            foreach (KeyValuePair<string, double> a in achievements)
                Debug.Log("  " + a.Key + " " + a.Value + "%");
        }
    }

    public class LocalUser
    {
        public bool authenticated;

        // signs in at once
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("Google Play Games: signed in");
            callback(true);
        }
    }
}
