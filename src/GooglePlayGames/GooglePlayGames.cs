/*
 * Declares a delegate and interfaces for calls into the Google Play Games client and the Android
 * Games stats API; results come back through System.Action callbacks or ResultCallback.onResult.
 */
using System;
namespace GooglePlayGames
{
    /// <summary>
    /// Takes an id, a progress value and a callback that receives a bool.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress, System.Action<bool> callback);
    internal interface IClientImpl {
        void SetGravityForPopups(System.IntPtr apiClient, GooglePlayGames.BasicApi.Gravity gravity);
        GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(GooglePlayGames.BasicApi.PlayGamesClientConfiguration clientConfig);
        TokenClient CreateTokenClient(bool reset);
        void GetPlayerStats(System.IntPtr apiClientPtr, System.Action<GooglePlayGames.BasicApi.CommonStatusCodes, GooglePlayGames.BasicApi.PlayerStats> callback);
    }
}
namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// A value of 0 reads from cache or network; 1 reads from the network only.
    /// </summary>
    public enum DataSource : int {
        ReadCacheOrNetwork = 0,
        ReadNetworkOnly = 1,
    }
}
namespace Com.Google.Android.Gms.Common.Api
{
    public interface Result {
        Status getStatus();
    }
    /// <summary>
    /// Constraining R to Result means getStatus is available on any result passed to onResult.
    /// </summary>
    public interface ResultCallback<R> where R : Result {
        void onResult(R result);
    }
}
namespace Com.Google.Android.Gms.Games.Stats
{
    public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result {
        PlayerStats getPlayerStats();
    }
    public interface Stats {
        /// <summary>
        /// The forceReload flag is passed with the client, and the call returns a PendingResult for
        /// the stats result.
        /// </summary>
        Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient apiClient, bool forceReload);
    }
}
