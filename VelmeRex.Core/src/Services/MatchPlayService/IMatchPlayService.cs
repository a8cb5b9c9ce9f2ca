/*
 * Contract for a match's player data: preparing and marking its player list complete, reading and
 * updating MatchPlayer records, storing the lined-up Players, and saving or reading the match's
 * events.
 */
using System.Collections.Generic;
using VelmeRex.Core.Models;

namespace VelmeRex.Core.Services.MatchPlayService
{
    public interface IMatchPlayService
    {
        void PreparePlayersList(Match match);

        void MarkMatchPreparationComplete(Match match);

        void MarkMatchPlayerListComplete(Match match);

        MatchPlayer GetMatchPlayer(int id);
        /// <summary>
        /// Overload that looks up by player id and match id rather than by the record's own id.
        /// </summary>
        MatchPlayer GetMatchPlayer(int playerId, int matchId);

        List<MatchPlayer> GetMatchPlayers(Match match);

        void UpdateMatchPlayer(MatchPlayer player);

        List<Player> GetLinedUpPlayers(Match match);

        void SaveLinedUpPlayers(List<Player> players, Match match);

        void SaveMatchEvents(Match match, List<MatchEvent> matchEvents);
        List<MatchEvent> GetMatchEvents(Match match);
    }
}
