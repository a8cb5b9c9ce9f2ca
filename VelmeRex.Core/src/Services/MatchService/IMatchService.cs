/*
 * Contract for matches: lists of new and played matches for each kind, creation, deletion, lookup
 * by id, saving, the next and previous match, and goal and card queries for one match.
 */
using System.Collections.Generic;
using VelmeRex.Core.Models;

namespace VelmeRex.Core.Services.MatchService
{
    public interface IMatchService
    {
        List<Match> GetNewFriendlyMatches();
        List<Match> GetPlayedFriendlyMatches();
        List<Match> GetNewCompetitionMatches();
        List<Match> GetPlayedCompetitionMatches();
        List<Match> GetNewCupMatches();
        List<Match> GetPlayedCupMatches();
        /// <summary>
        /// Returns a Match, whereas SaveMatch returns nothing.
        /// </summary>
        Match CreateMatch(Match match);
        void DeleteMatch(Match match);
        Match GetMatch(int id);
        void SaveMatch(Match match);
        Match GetNextMatch();
        Match GetPreviousMatch();
        int GetGoalsAheadCountForMatch(Match match);
        int GetGoalsAgainstCountForMatch(Match match);
        List<MatchEvent> GetGoalsForMatch(Match match);
        List<MatchEvent> GetCardsForMatch(Match match);
    }
}
