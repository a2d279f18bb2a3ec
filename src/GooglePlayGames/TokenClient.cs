using System;
using UnityEngine;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    /// <summary>
    /// Progress is a double, and success comes back through the callback.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);

    /// <summary>
    /// The email has both a direct and a callback form. The id token comes only through a callback.
    /// </summary>
    internal interface TokenClient
    {
        string GetEmail();
        void GetEmail(Action<CommonStatusCodes, string> callback);

        string GetAccessToken();
        void GetIdToken(string serverClientId, Action<string> idTokenCallback);

        /// <summary>
        /// Использется перед первым запросом доступа
        /// и показывается только в первый раз (cookie)
        /// </summary>
        void SetRationale(string rationale);
    }
}
