/*
 * Internal platform hooks: create a token client for a player, build the platform configuration,
 * and fetch player stats through a native API client pointer.
 */
using System;
using UnityEngine;
using GooglePlayGames.BasicApi;
using GooglePlayGames.Native.PInvoke;

namespace GooglePlayGames
{
    internal interface IClientImpl
    {
        TokenClient CreateTokenClient(string playerId, bool reset);
        PlatformConfiguration CreatePlatformConfiguration();
        void GetPlayerStats(IntPtr apiClientPtr,
            Action<CommonStatusCodes, PlayerStats> callback);
    }
}
