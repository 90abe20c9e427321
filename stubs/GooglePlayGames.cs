// Stand-in for the games service plug-in (Google Play Games), a sign-in service: the local user
// signs in at once; each report is printed, and its callback gets true.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static bool DebugLogEnabled { get; set; }
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public bool authenticated { get; private set; }

        public ILocalUser localUser
        {
            get { return this; }
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("[Play Games] signed in");
            callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log($"[Play Games] achievement {achievementID} progress {progress}");
            callback(true);
        }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            Debug.Log($"[Play Games] achievement {achievementID} steps {steps}");
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log($"[Play Games] leaderboard {board} score {score}");
            callback(true);
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("[Play Games] achievements shown");
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("[Play Games] leaderboards shown");
        }

        public void ShowLeaderboardUI(string board)
        {
            Debug.Log($"[Play Games] leaderboard {board} shown");
        }

        public void SignOut()
        {
            authenticated = false;
            Debug.Log("[Play Games] signed out");
        }
    }
}
