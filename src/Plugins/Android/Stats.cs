/*
 * Declares the player-stats interfaces: loadPlayerStats takes a GoogleApiClient and a bool and
 * returns a PendingResult, and the load result implements Result and exposes the PlayerStats.
 */
namespace Com.Google.Android.Gms.Games.Stats {
//Stubbed
    public interface Stats {
        Com.Google.Android.Gms.Common.Api.PendingResult<Com.Google.Android.Gms.Games.Stats.Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
    } // Stats
    
    public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result {
        Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats();
    } // Stats_LoadPlayerStatsResult

}
