using Cirrious.CrossCore;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using VelmeRex.Core.Models.Statistics;
using VelmeRex.Core.Services.MatchService;
using VelmeRex.Core.Services.TextService;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelmeRex.Core.Services.Statistics.Data
{
    /// <summary>
    /// Reads match, event and player data through DatabaseHelper.Instance.Connection. Every list
    /// method returns an empty list rather than null when there is nothing to show.
    /// </summary>
    public class StatisticsService : IStatisticsService
    {
        private readonly ITextService _textService;
        /// <summary>
        /// Shared by the sample-data methods, so repeated calls give new values each time.
        /// </summary>
        public Random Rand = new Random();

        public StatisticsService()
        {
            // Resolved once from the MvvmCross IoC container, so the container must have
            // ITextService registered before this service is constructed.
            _textService = Mvx.Resolve<ITextService>();
        }

        /// <summary>
        /// Haalt gewonnen/gelijk/verloren wedstrijden op
        /// </summary>
        /// <param name="matchType">Wat voor type wedstrijd (PC, competitie, of alles)</param>
        public List<MatchStatistics> GetPlayedMatchStatistics(MatchType? matchType)
        {
            List<Match> matches;
     
            //Haal data op
            if (matchType.HasValue)
            {
                // MatchStatus is compared enum to enum, which sqlite-net translates to its int column.
                // Deleted and unplayed matches never count.
                matches = DatabaseHelper.Instance.Connection.Table<Match>().Where(x => !x.IsDeleted && x.MatchStatus == MatchStatus.Finished && x.MatchType == matchType.Value).ToList();
            }
            else
            {
                matches = DatabaseHelper.Instance.Connection.Table<Match>().Where(x => !x.IsDeleted && x.MatchStatus == MatchStatus.Finished).ToList();
            }

            int wins = 0;
            int equal = 0;
            int losses = 0;

            // Resolved per call rather than in the constructor. The goals for each match come from
            // this service, not from the query above.
            IMatchService matchService = Mvx.Resolve<IMatchService>();

            foreach (Match item in matches)
            {
                //Haal de goals op.
                int goalsAhead = 0, goalsAgainst = 0;
                List<MatchEvent> goals = matchService.GetGoalsForMatch(item);

                foreach (MatchEvent goal in goals)
                {
                    // Only GoalAhead and GoalAgainst events are counted; any other event type
                    // returned does not affect the result.
                    if (goal.Type == MatchEventType.GoalAhead)
                        goalsAhead++;
                    else if (goal.Type == MatchEventType.GoalAgainst)
                        goalsAgainst++;
                }

                if (goalsAhead > goalsAgainst)
                {
                    wins++;
                }
                else if (goalsAhead < goalsAgainst)
                {
                    losses++;
                }
                else
                {
                    // A 0-0 match with no goal events counts as a draw. For example, 3-3 and 0-0
                    // both land here.
                    equal++;
                }

            }


            //Er zijn geen matches gespeeld -> lege lijst
            if (wins == 0 && equal == 0 && losses == 0)
            {
                // All three counters are zero only when no played matches were found, so the chart
                // gets nothing instead of three zero slices.
                return new List<MatchStatistics>();
            }

            List<MatchStatistics> result = new List<MatchStatistics>();

            //Verwerk de resultaten in een lijst van matchstatistics
            result.Add(new MatchStatistics() { Label = _textService.GetLocalizedText("Wins"), Count = wins });
            // The order is always Wins, Draws, Losses, and a category stays in the list even when
            // its count is 0.
            result.Add(new MatchStatistics() { Label = _textService.GetLocalizedText("Draws"), Count = equal });
            result.Add(new MatchStatistics() { Label = _textService.GetLocalizedText("Losses"), Count = losses });

            return result;
        }

        /// <summary>
        /// Geeft willekeurige voorbeelddata voor het doelsaldo per maand.
        /// </summary>
        public List<MatchStatistics> GetGoalDifference()
        {
            List<MatchStatistics> temp = new List<MatchStatistics>();

            // Next(-10, 10) excludes the upper bound, so each month gets a value from -10 to 9.
            temp.Add(new MatchStatistics() { Label = "Jan", Count = Rand.Next(-10, 10) });
            temp.Add(new MatchStatistics() { Label = "Feb", Count = Rand.Next(-10, 10) });
            temp.Add(new MatchStatistics() { Label = "Mrt", Count = Rand.Next(-10, 10) });
            temp.Add(new MatchStatistics() { Label = "Apr", Count = Rand.Next(-10, 10) });
            temp.Add(new MatchStatistics() { Label = "Mei", Count = Rand.Next(-10, 10) });
            temp.Add(new MatchStatistics() { Label = "Jun", Count = Rand.Next(-10, 10) });
            return temp;
        }

        /// <summary>
        /// Geeft willekeurige voorbeelddata voor het aantal gescoorde punten per type.
        /// </summary>
        public List<MatchStatistics> GetGoalsAhead()
        {
            List<MatchStatistics> temp = new List<MatchStatistics>();
            
            // Next(1, 10) gives 1 to 9, so every category is always non-zero.
            temp.Add(new MatchStatistics() { Label = "Velddoelpunten", Count = Rand.Next(1, 10) });
            temp.Add(new MatchStatistics() { Label = "Strafcorners", Count = Rand.Next(1, 10) });
            temp.Add(new MatchStatistics() { Label = "Strafballen", Count = Rand.Next(1, 10) });
            return temp;
        }


        /// <summary>
        /// Geeft willekeurige voorbeelddata voor het aantal tegengescoorde punten per type.
        /// </summary>
        public List<MatchStatistics> GetGoalsAgainst()
        {
            List<MatchStatistics> temp = new List<MatchStatistics>();
            
            temp.Add(new MatchStatistics() { Label = "Velddoelpunten", Count = Rand.Next(1, 10) });
            temp.Add(new MatchStatistics() { Label = "Strafcorners", Count = Rand.Next(1, 10) });
            temp.Add(new MatchStatistics() { Label = "Strafballen", Count = Rand.Next(1, 10) });
            return temp;
        }

        /// <summary>
        /// Haalt de topscorers op
        /// </summary>
        /// <param name="matchType">wat voor type match (mag null zijn - toont dan alle data)</param>
        /// <param name="maxResults">maximaal aantal spelers, toont alles als de waarde -1 is</param>
        public List<MatchStatistics> GetTopScorers(MatchType? matchType, int maxResults, bool returnPlayerId = false)
        {
            string query = string.Empty;
            if (returnPlayerId)
            {
                // With returnPlayerId the Label holds the player id as text, and a null Label is
                // kept as is (see below), so callers can tell it is not a name.
                query += "Select Player.id as Label,";
            }
            else
            {
                query += "Select Player.name as Label,";
            }
            query += "Count(MatchEvent.id) as Count "
                + "from MatchEvent "
                + "left join Match on Match.id = MatchEvent.matchId "
                + "left join Player on Player.id = MatchEvent.secondaryEventId "
                + "where MatchEvent.Type = 2 and Match.IsDeleted = 0 ";

            if (matchType.HasValue)
            {
                // The enum is inserted as its integer value, so the SQL stays free of quotes.
                query += "and Match.MatchType=" + (int)matchType.Value + " ";
            }

            // Events whose player row no longer exists share a null Player.Id, so they are merged
            // into a single row with a null Label.
            query += "group by Player.Id "
                + "Order by Count DESC ";


            List<MatchStatistics> result = DatabaseHelper.Instance.Connection.Query<MatchStatistics>(query);

            //Voor alle spelers met een null waarde (dus een terug verwijderde speler), vervang door "Onbekend"
            foreach (MatchStatistics stat in result)
            {
                if (stat.Label == null && !returnPlayerId)
                {
                    stat.Label = _textService.GetLocalizedText("Unknown");
                }
            }

            //Bekijk het aantal resultaten in de return statement
            if (maxResults == -1)
                return result;

            // maxResults 0 gives an empty list through Take(0). Any other value below -1 also
            // gives an empty list, because Take with a negative count returns nothing.
            if (result.Count > maxResults)
            {
                return result.Take(maxResults).ToList();
            }

            return result;
        }


        /// <summary>
        /// Haalt de presentie van elke speler op in een bepaald type match (tot Max)
        /// </summary>
        /// <param name="matchType">wat voor type match (mag null zijn - toont dan alle data)</param>
        /// <param name="maxResults">maximaal aantal spelers, toont alles als de waarde -1 is</param>
        public List<MatchStatistics> GetPresence(MatchType? matchType, int maxResults)
        {
            //Bepaal query
            string query = "Select Player.Name as Label, (Select count(MatchPlayer.id) "
                + "from MatchPlayer left join Match on Match.Id = MatchPlayer.matchId "
                + "where  MatchPlayer.PlayerId = Player.Id and Match.matchStatus = 1 and Match.IsDeleted = 0 ";
            
            if (matchType.HasValue)
            {
                query += "and Match.MatchType=" + (int)matchType.Value + " ";
            }

            // Attendance counts only MatchPlayerStatus 0 and 1 in played (status 1), non-deleted
            // matches. The subquery gives every player a row, including players with 0.
            query +=  "and( MatchPlayer.MatchPlayerStatus = 0 or MatchPlayer.MatchPlayerStatus =1))  as Count "
                + "from Player group by "
                + "Player.Id order by Count DESC";


            //Absoluut maximumaantal wedstrijden opvragen voor summereren van de presence
            double maximumAmount = 0;


            //Zonder filter
            if (!matchType.HasValue)
            {
                // The denominator is every played, non-deleted match, whether or not the player
                // was listed for it.
                maximumAmount = DatabaseHelper.Instance.Connection.Table<Match>().Where(x => !x.IsDeleted && x.MatchStatus == MatchStatus.Finished).Count();
            }
            else
            {
                maximumAmount = DatabaseHelper.Instance.Connection.Table<Match>().Where(x => !x.IsDeleted && x.MatchStatus == MatchStatus.Finished && x.MatchType == matchType.Value).Count();
            }

            // maximumAmount is a double, so this compares with 0.0. Returning here prevents a NaN
            // percentage.
            if (maximumAmount.Equals(0))//Deel niet door 0
            {
                return new List<MatchStatistics>();
            }

            //Voer query uit en reken de presence globaal uit
            List<MatchStatistics> result = DatabaseHelper.Instance.Connection.Query<MatchStatistics>(query);

            foreach (MatchStatistics stat in result)
            {
                // maximumAmount is a double, so this is not integer division. For example, 7 of 10
                // matches gives 70, and 2 of 3 gives 66.67, which rounds to 67.
                stat.Count = (int)Math.Round(stat.Count / maximumAmount * 100);
            }

            //Bekijk het aantal resultaten in de return statement
            if (maxResults == -1)
                return result;

            if (result.Count > maxResults)
            {

                return result.Take(maxResults).ToList();
            }
            else if (result.Any() && result.First().Count == 0)
            {
                // The rows are sorted by Count descending, so a first row of 0 means nobody
                // attended anything, and an empty list is returned. This check only runs when the
                // list is not truncated.
                return new List<MatchStatistics>();
            }
            return result;
        }

        /// <summary>
        /// Haalt de kaarten op,
        /// </summary>
        public List<CardStatistics> GetCards(MatchType? matchType, int maxResults)
        {
            string query = "Select Player.name as PlayerName, ";

            if (matchType.HasValue)
            {
                // Card types are 8, 10 and 12, read as GreenCards, YellowCards and RedCards. Each
                // subquery counts one player's events of one type.
                query += "(Select Count(*) from matchEvent left join Match on Match.id = MatchEvent.matchId where Player.Id = MatchEvent.secondaryEventId and MatchEvent.type = 8 and Match.IsDeleted=0 and Match.MatchType=" + (int)matchType.Value + ") as GreenCards, "
                + "(Select Count(*) from matchEvent left join Match on Match.id = MatchEvent.matchId where Player.Id = MatchEvent.secondaryEventId and MatchEvent.type = 10 and Match.IsDeleted=0 and Match.MatchType=" + (int)matchType.Value + ") as YellowCards, "
                + "(Select Count(*) from matchEvent left join Match on Match.id = MatchEvent.matchId where Player.Id = MatchEvent.secondaryEventId and MatchEvent.type = 12 and Match.IsDeleted=0 and Match.MatchType=" + (int)matchType.Value + ") as RedCards ";
            }
            else /* zonder match type waarde */
            {
                query += "(Select Count(*) from matchEvent left join Match on Match.id = MatchEvent.matchId where Player.Id = MatchEvent.secondaryEventId and MatchEvent.type = 8  and Match.IsDeleted=0) as GreenCards, "
                + "(Select Count(*) from matchEvent left join Match on Match.id = MatchEvent.matchId where Player.Id = MatchEvent.secondaryEventId and MatchEvent.type = 10 and Match.IsDeleted=0) as YellowCards, "
                + "(Select Count(*) from matchEvent left join Match on Match.id = MatchEvent.matchId where Player.Id = MatchEvent.secondaryEventId and MatchEvent.type = 12 and Match.IsDeleted=0) as RedCards ";
            }

            query += "from MatchEvent "
                + "left join Match on Match.id = MatchEvent.matchId "
                + "left join Player on Player.id = MatchEvent.secondaryEventId "
                + "where (MatchEvent.Type = 8 or MatchEvent.Type = 10  or MatchEvent.Type = 12) "
                + "and Match.IsDeleted = 0 ";

            if (matchType.HasValue)
            {
                query += "and Match.MatchType=" + (int)matchType.Value + " ";
            }

            // Rows are grouped by name, so two players with the same name are combined into one
            // row.
            query += "group by Player.Name "
                + "order by RedCards DESC, YellowCards DESC, GreenCards DESC";


            List<CardStatistics> result = DatabaseHelper.Instance.Connection.Query<CardStatistics>(query);
            List<CardStatistics> correctResult = new List<CardStatistics>();

            //Mapping voor DBNull naar "Onbekend" en voor spelers zonder statistieken wegfilteren

            foreach (var item in result)
            {
                // A missing player gives a null name, which is shown as the localized "Unknown".
                if (item.PlayerName == null)
                {
                    item.PlayerName = _textService.GetLocalizedText("Unknown");
                }

                // Players with no cards of any colour are dropped before the maxResults cut, so
                // the cut applies only to players who have cards.
                if (item.GreenCards > 0 || item.YellowCards > 0 || item.RedCards > 0)
                {
                    correctResult.Add(item);
                }
            }



            //Bekijk het aantal resultaten in de return statement
            if (maxResults == -1)
                return correctResult;

            if (correctResult.Count > maxResults)
            {
                return correctResult.Take(maxResults).ToList();
            }
            return correctResult;
        }



        /// <summary>
        /// Sorteer de speler waarbij rode kaart zwaarder weegt dan de rest, gevolgd door gele en ogenschijnlijk groene
        /// </summary>
        public List<CardStatistics> SortCards(List<CardStatistics> unsortedCards)
        {
            Dictionary<string, int> weightedScores = new Dictionary<string, int>();

            foreach (var card in unsortedCards)
            {
                int weightedScore = 0;
                // Example: 1 red, 2 yellow and 3 green give 100 + 20 + 3 = 123.
                weightedScore = (card.RedCards * 100) + (card.YellowCards * 10) + (card.GreenCards);
                // The key is PlayerName, so a duplicate name in the input makes Add throw
                // ArgumentException. A null name also throws.
                weightedScores.Add(card.PlayerName, weightedScore);
            }

            List<KeyValuePair<string, int>> pairs = weightedScores.ToList();
            pairs.Sort((firstPair, nextPair) =>
            {
                // The lambda sorts ascending, and Reverse turns that into highest score first.
                // Equal scores have no guaranteed order, because List.Sort is not stable.
                return firstPair.Value.CompareTo(nextPair.Value);
            }
            );
            pairs.Reverse();

            List<CardStatistics> sortedCards = new List<CardStatistics>();
            foreach (KeyValuePair<string, int> player in pairs)
            {
                // The lookup by name returns the first match, so it relies on names being unique,
                // as enforced above.
                sortedCards.Add(unsortedCards.Where(item => item.PlayerName == player.Key).FirstOrDefault());
            }

            return sortedCards;
        }


        /// <summary>
        /// Overzicht van assists
        /// </summary>
        public List<MatchStatistics> GetAssists(MatchType? matchType, int maxResults)
        {
            string query = "Select Player.name as Label,Count(MatchEvent.id) as Count "
                + "from MatchEvent "
                + "left join Match on Match.id = MatchEvent.matchId "
                + "left join Player on Player.id = MatchEvent.secondaryEventId "
                + "where MatchEvent.Type = 25 and Match.IsDeleted = 0 ";

            if (matchType.HasValue)
            {
                query += "and Match.MatchType=" + (int)matchType.Value + " ";
            }

            query += "group by Player.Id "
                + "Order by Count DESC ";


            List<MatchStatistics> result = DatabaseHelper.Instance.Connection.Query<MatchStatistics>(query);

            //Voor alle spelers met een null waarde (dus een terug verwijderde speler), vervang door "Onbekend"
            foreach (MatchStatistics stat in result)
            {
                // Unlike GetTopScorers, this method always returns names, so a null Label is
                // always replaced.
                if (stat.Label == null)
                {
                    stat.Label = _textService.GetLocalizedText("Unknown");
                }
            }

            //Bekijk het aantal resultaten in de return statement
            if (maxResults == -1)
                return result;

            if (result.Count > maxResults)
            {
                return result.Take(maxResults).ToList();
            }

            return result;
        }
    }
}
