/*
 * Static helpers put rows straight into the shared database connection and hand back the objects
 * they inserted. Later helpers read the Id of those objects, so tests build rows in order: an
 * opponent before its match, and a match before its events and notes. Team also refreshes the
 * session, so it is the only helper with a side effect beyond its insert.
 */
using System;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;

namespace VelmeRex.Tests
{
    /// <summary>Rows put straight into the database, as the screens would have saved them.</summary>
    internal static class TestData
    {
        /// <summary>The "unknown" entry of the live input's player lists (opponent goals, scorer not known).</summary>
        public static readonly Player Unknown = new Player { Id = -1, Name = string.Empty };

        /// <summary>The team, made the session's team.</summary>
        public static Team Team(string name = "Hurricanes", int halfSeconds = 2100, string city = "Eindhoven", string country = "Nederland", TemperatureUnit unit = TemperatureUnit.Celcius)
        {
            // The player count is fixed at 11. The half length defaults to 2100 seconds.
            var team = new Team { Name = name, NrOfPlayers = 11, DefaultHalfDurationInSeconds = halfSeconds, City = city, Country = country, TemperatureUnit = unit };
            DatabaseHelper.Instance.Connection.Insert(team);
            // Runs after the insert so that the session reads the row just written. Calling it
            // earlier would leave the previous team's name in the session.
            Session.Instance.ReloadTeamName();
            return team;
        }

        public static Player Player(string name, int number)
        {
            var player = new Player { Name = name, Number = number };
            DatabaseHelper.Instance.Connection.Insert(player);
            return player;
        }

        public static Opponent Opponent(string club, string team, string city = "Venlo", string country = "Nederland")
        {
            var opponent = new Opponent { ClubName = club, TeamName = team, City = city, Country = country };
            DatabaseHelper.Instance.Connection.Insert(opponent);
            return opponent;
        }

        public static Match Match(Opponent opponent, bool home, MatchType type, MatchStatus status, DateTime scheduled, bool deleted = false)
        {
            // Duration is always 2100, whatever the team's half length, and both completion flags
            // are set true.
            var match = new Match { OpponentId = opponent.Id, HomeMatch = home, MatchType = type, MatchStatus = status, Scheduled = scheduled, IsDeleted = deleted, Duration = 2100, PlayerListCompleted = true, PreparationCompleted = true };
            DatabaseHelper.Instance.Connection.Insert(match);
            return match;
        }

        /// <summary>An event as the live input saves it (goal payload "type|id|name", card payload "id|name"), or with the payload given.</summary>
        public static MatchEvent Event(Match match, MatchEventType type, int minute, Player player = null, string goalType = "0", string payload = null)
        {
            // The event time is the scheduled time plus the minute, so minute 12 falls 12 minutes
            // after the scheduled start. Without a player, the event keeps an empty payload and
            // SecondaryEventId -1.
            var matchEvent = new MatchEvent { MatchId = match.Id, Type = type, Minute = minute, DateTime = match.Scheduled.AddMinutes(minute), PayLoad = string.Empty, SecondaryEventId = -1 };
            if (player != null)
            {
                matchEvent.SecondaryEventId = player.Id;
                // A goal by player 3 named "Name" with the default goal type gives "0|3|Name". Any
                // other event type gives "3|Name".
                matchEvent.PayLoad = type == MatchEventType.GoalAhead || type == MatchEventType.GoalAgainst
                    ? goalType + "|" + player.Id + "|" + player.Name
                    : player.Id + "|" + player.Name;
            }
            // An explicit payload replaces the built one even when a player is given. The player's
            // id still stays in SecondaryEventId.
            matchEvent.PayLoad = payload ?? matchEvent.PayLoad;
            DatabaseHelper.Instance.Connection.Insert(matchEvent);
            return matchEvent;
        }

        public static Note Note(Match match, int minute, string text)
        {
            var note = new Note { MatchId = match.Id, Minute = minute, Text = text };
            DatabaseHelper.Instance.Connection.Insert(note);
            return note;
        }
    }
}
