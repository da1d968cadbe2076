using System;
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace GooglePlayGames
{
    /// <summary>
    /// Takes an id, a progress value and a callback that receives a bool result.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress, System.Action<bool> callback);

    /// <summary>
    /// Platform-specific factory for the configuration, the token client and player stats lookups.
    /// </summary>
    internal interface IClientImpl
    {
        GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration();

        /// <summary>
        /// Creates a token client for playerId; how reset is used is up to the implementing class.
        /// </summary>
        TokenClient CreateTokenClient(string playerId, bool reset);

        /// <summary>
        /// Stats arrive through the callback together with a status code, not as a return value.
        /// </summary>
        void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);
    }

    /// <summary>
    /// Represents a client that is useful for acquiring a variety of auth tokens
    /// that are useful when communicating with both the Play Games backend as
    /// well as third party services.
    /// </summary>
    internal interface TokenClient
    {
        /// <summary>
        /// Two overloads: this one returns the email directly, the other delivers it with a status
        /// code through a callback.
        /// </summary>
        string GetEmail();

        void GetEmail(Action<CommonStatusCodes, string> callback);

        /// <summary>
        /// Returns the access token for the current user.
        /// This should not be cached by the game, and should instead
        /// be retrieved when needed.
        /// </summary>
        /// <returns>The access token.</returns>
        string GetAccessToken();

        /// <summary>
        /// Gets the server auth token appropriate for use with third
        /// party systems. The token is delivered through the callback.
        /// </summary>
        /// <param name="serverClientId">The OAuth 2.0 client ID of the server that will
        /// validate the ID token.</param>
        /// <param name="idTokenCallback">Receives the identity token, or an empty string
        /// if the request could not be issued.</param>
        void GetIdToken(string serverClientId, Action<string> idTokenCallback);

        void SetRationale(string rationale);
    }
}
