/*
 * Contract for picking a formation for a match, listing formations by number of players, and
 * placing players by position. The four Place methods share three lists passed by ref: the
 * lined-up Players, the base MatchPlayers and the subs.
 */
using System.Collections.Generic;

namespace VelmeRex.Core.Services.FormationService
{
    public interface IFormationService
    {
        Models.Formation GetFormationForMatch(Models.Match match);

        IList<Models.Formation> GetElevenPlayersFormations();
        IList<Models.Formation> GetNinePlayersFormations();
        IList<Models.Formation> GetEightPlayersFormations();
        IList<Models.Formation> GetSevenPlayersFormations();
        IList<Models.Formation> GetSixPlayersFormations();

        /// <summary>
        /// Unlike the other Place methods it takes no Formation; because the lists are passed by
        /// ref, an implementation may replace any of them and the caller then holds the new list.
        /// </summary>
        void PlaceGoalie(ref List<Models.Player> linedUp, ref List<Models.MatchPlayer> basePlayers,
            ref List<Models.MatchPlayer> subs);

        void PlaceDefenders(ref List<Models.Player> linedUp, ref List<Models.MatchPlayer> basePlayers,
            ref List<Models.MatchPlayer> subs, Models.Formation formation);

        void PlaceMidfielders(ref List<Models.Player> linedUp, ref List<Models.MatchPlayer> basePlayers,
            ref List<Models.MatchPlayer> subs, Models.Formation formation);

        void PlaceStrikers(ref List<Models.Player> linedUp, ref List<Models.MatchPlayer> basePlayers,
            ref List<Models.MatchPlayer> subs, Models.Formation formation);
    }
}
