/*
 * Declares the result of loading player stats: a status plus the PlayerStats it carries.
 */
using Com.Google.Android.Gms.Common.Api;
using Com.Google.Android.Gms.Games.Stats;
namespace Com.Google.Android.Gms.Games.Stats
{
 public interface Stats_LoadPlayerStatsResult: Com.Google.Android.Gms.Common.Api.Result  {
 Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats();
}
}
