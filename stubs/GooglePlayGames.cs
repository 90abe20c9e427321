// Stand-in for the games service plug-in (Google Play Games), a sign-in service: the local user
// signs in at once; each report is kept in memory and printed, and its callback gets true.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static bool DebugLogEnabled { get; set; }
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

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
            achievements[achievementID] = progress;
            Debug.Log($"[Play Games] achievement {achievementID} progress {progress}");
            callback(true);
        }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            achievements[achievementID] = achievements.GetValueOrDefault(achievementID) + steps;
            Debug.Log($"[Play Games] achievement {achievementID} steps {achievements[achievementID]}");
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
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
