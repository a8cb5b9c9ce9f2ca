using System.Collections.Generic;
using VelmeRex.Core.Models;
using VelmeRex.Core.Models.Statistics;

namespace VelmeRex.Core.Services.Statistics.Data
{
    /// <summary>
    /// Contract for statistics returned as MatchStatistics or CardStatistics lists: goal figures
    /// across matches, and player scorers, presence, cards and assists.
    /// </summary>
    public interface IStatisticsService
    {
        List<MatchStatistics> GetGoalDifference();
        List<MatchStatistics> GetGoalsAhead();
        List<MatchStatistics> GetGoalsAgainst();
        /// <summary>
        /// matchType is nullable and may be passed as null; returnPlayerId is a flag that only this
        /// method takes.
        /// </summary>
        List<MatchStatistics> GetTopScorers(MatchType? matchType, int maxResults, bool returnPlayerId);
        List<MatchStatistics> GetPresence(MatchType? matchType, int maxResults);
        List<CardStatistics> GetCards(MatchType? matchType, int maxResults);
        List<CardStatistics> SortCards(List<CardStatistics> unsortedCards);
        List<MatchStatistics> GetPlayedMatchStatistics(MatchType? matchType);
        List<MatchStatistics> GetAssists(MatchType? matchType, int maxResults);
    }
}
