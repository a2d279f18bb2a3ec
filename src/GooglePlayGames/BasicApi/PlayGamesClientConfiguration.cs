/*
 * Shared API types: an invitation callback with an auto-accept flag, and enums that select the
 * leaderboard collection, the start position and the time span.
 */
using UnityEngine;
using GooglePlayGames.Native.PInvoke;

namespace GooglePlayGames.BasicApi
{
    public delegate void InvitationReceivedDelegate(
        Multiplayer.Invitation invitation,
        bool shouldAutoAccept);

    public enum LeaderboardCollection
    {
        Public = 1,
        Social = 2,
    }

    public enum LeaderboardStart
    {
        TopScores = 1,
        PlayerCentered = 2,
    }

    public enum LeaderboardTimeSpan
    {
        Daily = 1,
        Weekly = 2,
        AllTime = 3,
    }

    public enum DataSource
    {
        /// <summary>
        /// Zero is the enum's default value, so an unset DataSource means read from cache or
        /// network.
        /// </summary>
        ReadCacheOrNetwork = 0,
        ReadNetworkOnly = 1,
    }
}
