// Stand-in for Google Play Games (GooglePlayGames): the Social platform; its local user signs in as GAME_USER and is refused when it is empty; the leaderboard keeps the best reported score and is printed.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static readonly PlayGamesPlatform instance = new PlayGamesPlatform();
        readonly LocalUser user = new LocalUser();
        readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = instance;
            return instance;
        }

        public ILocalUser localUser { get { return user; } }

        /// <summary>
        /// Scores stay in this object's memory and are not sent to Google Play.
        /// </summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated && (!bestScores.ContainsKey(board) || score > bestScores[board])) bestScores[board] = score;
            if (callback != null) callback(user.authenticated);
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            if (!user.authenticated) Console.WriteLine("[Leaderboard] Sign in to Google Play Games to see the leaderboard");
            else if (!bestScores.ContainsKey(leaderboardId)) Console.WriteLine("[Leaderboard " + leaderboardId + "] " + user.userName + ": no score yet");
            else Console.WriteLine("[Leaderboard " + leaderboardId + "] " + user.userName + ": " + bestScores[leaderboardId]);
        }

        class LocalUser : ILocalUser
        {
            public string id { get; private set; }
            public string userName { get { return id; } }
            public bool authenticated { get { return !string.IsNullOrEmpty(id); } }

            /// <summary>
            /// No sign-in screen is shown; the user comes from GAME_USER, read each time this runs.
            /// </summary>
            public void Authenticate(Action<bool> callback)
            {
                id = Environment.GetEnvironmentVariable("GAME_USER") ?? "";
                if (callback != null) callback(authenticated);
            }
        }
    }
}
