/*
 * Declares read-only getters for one player's play and spending statistics: session counts and
 * lengths, days since last play, purchases, and probability and percentile estimates.
 */
using UnityEngine;
using Com.Google.Android.Gms.Common.Api;
using Com.Google.Android.Gms.Games.Stats;
namespace Com.Google.Android.Gms.Games.Stats
{
 public interface PlayerStats {
 float getAverageSessionLength();
 float getChurnProbability();
 int getDaysSinceLastPlayed();
 int getNumberOfPurchases();
 int getNumberOfSessions();
 float getSessionPercentile();
 float getSpendPercentile();
 float getSpendProbability();
 float getHighSpenderProbability();
 float getTotalSpendNext28Days();
}
}
