// Stand-in for Google Play Games' PlayGamesPlatform: nobody is signed in, so reports answer false at once and
// the achievement and leaderboard screens do not open.
using System;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        static PlayGamesPlatform instance;

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlayGamesPlatform();
                }
                return instance;
            }
        }

        public static void Activate()
        {
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            callback(false);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            callback(false);
        }

        public void ShowAchievementsUI() { }
        public void ShowLeaderboardUI() { }
        public void SignOut() { }
    }
}
