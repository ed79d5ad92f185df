using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    /// <summary>
    /// Interface for all the client-specific implementations.
    /// </summary>
    internal interface IClientImpl
    {
        /// <summary>
        /// Builds the native platform configuration from the client settings before any client
        /// calls.
        /// </summary>
        GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(
            PlayGamesClientConfiguration clientConfig);

        /// <summary>
        /// reset decides whether a fresh token client is created.
        /// </summary>
        TokenClient CreateTokenClient(bool reset);

        /// <summary>
        /// Gets the play stats of the currently authenticated user.
        /// This method takes a callback which will return the GetPlayerStatsResponse.  This 
        /// object contains both the resulting code as well as the PlayerStats object
        /// </summary>
        /// <param name="apiClientPtr">The api client that will be used to get the player stats</param>
        /// <param name="callback">Callback.</param>
        void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, BasicApi.PlayerStats> callback);
    }
}
