/*
 * Wraps Google Play Games sign-in, leaderboards and achievements. Start activates the platform
 * when IsActive is set and, if IsAuthenticate is also set, signs in. Calls that show a UI sign in
 * first when needed and show it only after a successful sign-in; score and achievement reports
 * return silently when not signed in. PutLevel and PutHighestScore turn saved progress into scores
 * for the first and second entries of LeaderBoards.
 */
using System;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace Rooster
{
    public class GPSManager : SingletonGame<GPSManager> {
		public bool IsActive = false;
		public bool IsAuthenticate = false;
		public List<string> LeaderBoards;
					
		void Start() {
            if (IsActive)
            {
                PlayGamesPlatform.Activate();
                if (IsAuthenticate && !PlayGamesPlatform.Instance.IsAuthenticated())
                    Authenticate(null);
            }

        }
		#region Connection
		/// <summary>
		/// The callback runs only when sign-in succeeds; a failed sign-in is dropped with no
		/// notice.
		/// </summary>
		void Authenticate(Action callback){
            Social.localUser.Authenticate((success) =>
            {
                if (success && callback != null)
                    callback();
            });
		}
		#endregion

		#region LeaderBoards
		/// <summary>
		/// Authenticates the and show leader board.
		/// </summary>
		public void AuthenticateAndShowLeaderBoard(){
			if(!PlayGamesPlatform.Instance.IsAuthenticated())
				Authenticate(ShowAllLeaderBoard);
			else
				ShowAllLeaderBoard();
		}
		/// <summary>
		/// Shows the leader board.
		/// </summary>
		/// <param name="leaderBoard">Leader board.</param>
		public void ShowLeaderBoard(string leaderBoard){
            PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderBoard);
        }

        /// <summary>
        /// Shows all leader board.
        /// </summary>
        public void ShowAllLeaderBoard(){
            PlayGamesPlatform.Instance.ShowLeaderboardUI();
		}
		#endregion

		#region Achievement
        public void UnLockAchievement(string achievement, Action callBackSuccess) {
			if(!PlayGamesPlatform.Instance.IsAuthenticated())
				return;	
            PlayGamesPlatform.Activate();
            // Reporting 100 percent progress unlocks the achievement; callBackSuccess runs only if
            // the report succeeds.
            Social.ReportProgress(achievement, 100, (success) => {
				if(success && callBackSuccess != null)
					callBackSuccess();				
			});
		}
		
		/// <summary>
		/// Shows the achievement UI.
		/// </summary>
		public void ShowAchievementUI(){
			if(!PlayGamesPlatform.Instance.IsAuthenticated())
				Authenticate(Social.ShowAchievementsUI);
			else
				Social.ShowAchievementsUI();		
		}
		#endregion

		#region Score
		public void PutScore(long score, string leaderBoard){
			if(!PlayGamesPlatform.Instance.IsAuthenticated())
				return;
            
            PlayGamesPlatform.Activate();
            Social.ReportScore(score, leaderBoard, (bool success) =>
            {
            });
		}
		#endregion

#region Customize
		public void PutLevel(int world, int level){
			// Packs world and level into one increasing number, e.g. if MAX_LEVEL is 10, world 2
			// level 3 posts 13.
			PutScore((world - 1) * GameSharedPref.MAX_LEVEL + level, LeaderBoards[0]);
		}
		
		public void PutHighestScore(){
			int score = 0;
			// Sums the best coin result of every level in worlds 1 to 7 into one total score.
			for(int i = 1; i <= 7; i++){
				for(int j = 1; j <= GameSharedPref.MAX_LEVEL; j++){
					score += GameSharedPref.GetMaxCoinLevel(i, j);
				}
			}
			
			PutScore(score, LeaderBoards[1]);
		}
		
		#endregion
	}
}
