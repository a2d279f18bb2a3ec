// Stands in for the Unity engine: Social with its platform interfaces, and Analytics written to the log.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine
{
    /// <summary>Delegates to Active; by default a local platform that never signs in and answers false.</summary>
    public static class Social
    {
        sealed class Local : ISocialPlatform, ILocalUser
        {
            public ILocalUser localUser { get { return this; } }
            public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }
            public void ReportScore(long score, string board, Action<bool> callback) { callback?.Invoke(false); }
            public void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback?.Invoke(false); }
            public void ShowAchievementsUI() { Debug.Log("Social: not signed in, no achievements UI"); }
            public void ShowLeaderboardUI() { Debug.Log("Social: not signed in, no leaderboard UI"); }
        }

        public static ISocialPlatform Active { get; set; } = new Local();

        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();

        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>Writes "Analytics: name {key: value, ...}" to the log.</summary>
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            // Nothing is sent to an analytics service and no AnalyticsResult is returned, unlike
            // Unity's CustomEvent, which returns one.
            var parts = new List<string>();
            if (eventData != null)
            {
                foreach (KeyValuePair<string, object> e in eventData)
                    parts.Add(e.Key + ": " + e.Value);
            }
            Debug.Log("Analytics: " + customEventName + " {" + string.Join(", ", parts) + "}");
        }
    }
}
