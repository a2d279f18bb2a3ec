// Stand-in for the Google Play Games plug-in: a plain sign-in platform, no network. Sign-in succeeds;
// achievement and score reports are written to the log and answer whether the local user has signed in.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private readonly LocalUser user = new LocalUser();

        /// <summary>
        /// Makes a new stand-in the active platform of Social and returns it.
        /// </summary>
        public static PlayGamesPlatform Activate()
        {
            var platform = new PlayGamesPlatform();
            Social.Active = platform;
            return platform;
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public void ReportProgress(string achievementId, double progress, Action<bool> callback)
        {
            Debug.Log("PlayGames stand-in: achievement " + achievementId + " " + progress);
            if (callback != null)
            {
                callback(user.authenticated);
            }
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("PlayGames stand-in: score " + board + " " + score);
            if (callback != null)
            {
                callback(user.authenticated);
            }
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("PlayGames stand-in: achievements UI");
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("PlayGames stand-in: leaderboard UI");
        }

        private class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Debug.Log("PlayGames stand-in: signed in");
                if (callback != null)
                {
                    callback(true);
                }
            }
        }
    }
}
