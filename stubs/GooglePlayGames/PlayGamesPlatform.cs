// Stand-in for Google Play Games: the platform shows the leaderboards kept by the engine's Social stand-in.
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();

        /// <summary>
        /// Does nothing here; the real Activate makes Play Games the platform behind Unity's Social
        /// API.
        /// </summary>
        public static void Activate()
        {
        }

        public bool IsAuthenticated()
        {
            return Social.localUser.authenticated;
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("Leaderboards screen:");
            foreach (KeyValuePair<string, long> s in Social.scores)
                Debug.Log("  " + s.Key + " best " + s.Value);
        }

        public void ShowLeaderboardUI(string board)
        {
            long best;
            Social.scores.TryGetValue(board, out best);
            Debug.Log("Leaderboard screen " + board + ": best " + best);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
}
