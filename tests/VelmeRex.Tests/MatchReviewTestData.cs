using System;
using System.Collections.Generic;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using Xunit;

namespace VelmeRex.Tests
{
    /// <summary>
    /// Helpers of the played-match, statistics and dashboard tests: a dispatcher that records what a
    /// view model asks to show and loads it as the presenter would (the views of those screens are
    /// not compiled yet), and rows put straight into the database.
    /// </summary>
    internal class MatchReviewDispatcher : IMvxViewDispatcher
    {
        public readonly List<IMvxViewModel> Shown = new List<IMvxViewModel>();

        /// <summary>Registers a new recorder in place of the presenter's dispatcher (after AppFixture.Start).</summary>
        public static MatchReviewDispatcher Register()
        {
            var dispatcher = new MatchReviewDispatcher();
            Mvx.RegisterSingleton<IMvxViewDispatcher>(dispatcher);
            return dispatcher;
        }

        public bool RequestMainThreadAction(Action action)
        {
            action();
            return true;
        }

        public bool ShowViewModel(MvxViewModelRequest request)
        {
            Shown.Add(new MvxViewModelLoader().LoadViewModel(request));
            return true;
        }

        public bool ChangePresentation(MvxPresentationHint hint) => true;

        public T Last<T>() where T : class, IMvxViewModel => Assert.IsType<T>(Shown[Shown.Count - 1]);
    }

    internal static class MatchReviewTestData
    {
        /// <summary>The "unknown" entry of the live input's player lists (opponent goals, scorer not known).</summary>
        public static readonly Player Unknown = new Player { Id = -1, Name = string.Empty };

        public static Team Team(string name = "Hurricanes")
        {
            var team = new Team { Name = name, NrOfPlayers = 11, DefaultHalfDurationInSeconds = 2100, City = "Eindhoven", Country = "Nederland" };
            DatabaseHelper.Instance.Connection.Insert(team);
            Session.Instance.ReloadTeamName();
            return team;
        }

        public static Player Player(string name, int number)
        {
            var player = new Player { Name = name, Number = number };
            DatabaseHelper.Instance.Connection.Insert(player);
            return player;
        }

        public static Opponent Opponent(string club, string team)
        {
            var opponent = new Opponent { ClubName = club, TeamName = team, City = "Venlo", Country = "Nederland" };
            DatabaseHelper.Instance.Connection.Insert(opponent);
            return opponent;
        }

        public static Match Match(Opponent opponent, bool home, MatchType type, MatchStatus status, DateTime scheduled)
        {
            var match = new Match { OpponentId = opponent.Id, HomeMatch = home, MatchType = type, MatchStatus = status, Scheduled = scheduled, Duration = 2100, PlayerListCompleted = true, PreparationCompleted = true };
            DatabaseHelper.Instance.Connection.Insert(match);
            return match;
        }

        /// <summary>An event as the live input saves it (goal payload "type|id|name", card payload "id|name"), or with the payload given.</summary>
        public static MatchEvent Event(Match match, MatchEventType type, int minute, Player player = null, string goalType = "0", string payload = null)
        {
            var matchEvent = new MatchEvent { MatchId = match.Id, Type = type, Minute = minute, DateTime = match.Scheduled.AddMinutes(minute), PayLoad = string.Empty, SecondaryEventId = -1 };
            if (player != null)
            {
                matchEvent.SecondaryEventId = player.Id;
                matchEvent.PayLoad = type == MatchEventType.GoalAhead || type == MatchEventType.GoalAgainst
                    ? goalType + "|" + player.Id + "|" + player.Name
                    : player.Id + "|" + player.Name;
            }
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
