using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Messages;
using VelmeRex.Core.Models;
using VelmeRex.Core.ViewModels;
using VelmeRex.Core.ViewModels.Matches;
using VelmeRex.Core.ViewModels.Matches.Opponents;
using Xunit;

namespace VelmeRex.Tests
{
    /// <summary>
    /// Stands in for the view dispatcher while the screens' views are not compiled: records each
    /// request (as CustomPresenter would take it) and loads its view model (IoC construction, then the bundle), so the job can go on.
    /// </summary>
    internal class ShownViewModels : IMvxViewDispatcher
    {
        public readonly List<MvxViewModelRequest> Requests = new List<MvxViewModelRequest>();
        public readonly List<IMvxViewModel> ViewModels = new List<IMvxViewModel>();

        /// <summary>Starts the app on a saved team and returns the main screen, with the recorder in place.</summary>
        public static MainViewModel StartWithTeam(AppFixture app, out ShownViewModels shown, int halfSeconds = 2100)
        {
            AppFixture.EmptyDatabase();
            DatabaseHelper.Instance.Connection.Insert(new Team { Name = "Hurricanes", NrOfPlayers = 11, DefaultHalfDurationInSeconds = halfSeconds });
            Session.Instance.TeamName = null;
            lock (global::Android.Support.Design.Widget.Snackbar.Shown)
                global::Android.Support.Design.Widget.Snackbar.Shown.Clear();
            var main = Assert.IsType<MainViewModel>(app.Start());
            shown = new ShownViewModels();
            Mvx.RegisterSingleton<IMvxViewDispatcher>(shown);
            return main;
        }

        public T Last<T>() where T : IMvxViewModel => Assert.IsType<T>(ViewModels.Last());

        public bool ShowViewModel(MvxViewModelRequest request)
        {
            // CustomPresenter refuses a view model without its presentation attribute.
            Assert.NotEmpty(request.ViewModelType.GetCustomAttributes(typeof(RequestedPresentation), true));
            Requests.Add(request);
            ViewModels.Add(new MvxViewModelLoader().LoadViewModel(request));
            return true;
        }

        public bool ChangePresentation(MvxPresentationHint hint) => true;

        public bool RequestMainThreadAction(Action action)
        {
            action();
            return true;
        }

        public static Opponent Opponent(string club, string team)
        {
            var opponent = new Opponent { ClubName = club, TeamName = team };
            DatabaseHelper.Instance.Connection.Insert(opponent);
            return opponent;
        }

        public static Match Match(Opponent opponent, MatchType type, MatchStatus status, DateTime scheduled, bool deleted = false)
        {
            var match = new Match { OpponentId = opponent.Id, MatchType = type, MatchStatus = status, Scheduled = scheduled, IsDeleted = deleted, HomeMatch = true, Duration = 2100 };
            DatabaseHelper.Instance.Connection.Insert(match);
            return match;
        }

        public static void Goals(Match match, int ahead, int against)
        {
            for (var i = 0; i < ahead; i++)
                DatabaseHelper.Instance.Connection.Insert(new MatchEvent { MatchId = match.Id, Type = MatchEventType.GoalAhead });
            for (var i = 0; i < against; i++)
                DatabaseHelper.Instance.Connection.Insert(new MatchEvent { MatchId = match.Id, Type = MatchEventType.GoalAgainst });
        }

        /// <summary>Waits for an async void step that awaits a real delay.</summary>
        public static void WaitFor(Func<bool> done)
        {
            for (var i = 0; i < 250 && !done(); i++)
                Thread.Sleep(20);
            Assert.True(done());
        }
    }

    [Collection("App")]
    public class MatchesTests
    {
        private readonly AppFixture _app;

        public MatchesTests(AppFixture app) { _app = app; }

        private static MatchesViewModel Browse(MainViewModel main, ShownViewModels shown, MatchType type)
        {
            main.MatchTypeViewModel.TypeClickCommand.Execute(main.MatchTypeViewModel.Types.Single(t => t.MatchType == type));
            var matches = shown.Last<MatchesViewModel>();
            matches.RegisterForMessages();
            // The two tabs load and track on resume.
            matches.MatchesNewViewModel.LoadData();
            matches.MatchesNewViewModel.TrackView();
            matches.MatchesOldViewModel.LoadData();
            matches.MatchesOldViewModel.TrackView();
            return matches;
        }

        [Fact]
        public void BrowsingATypeListsItsPlannedMatchesSoonestFirstAndItsPlayedMatchesWithTheirResult()
        {
            var main = ShownViewModels.StartWithTeam(_app, out var shown);
            var rivals = ShownViewModels.Opponent("HC Rivals", "H1");
            var later = ShownViewModels.Match(rivals, MatchType.Competition, MatchStatus.Planned, new DateTime(2030, 5, 2, 14, 0, 0));
            var sooner = ShownViewModels.Match(rivals, MatchType.Competition, MatchStatus.Planned, new DateTime(2030, 4, 1, 10, 30, 0));
            ShownViewModels.Match(rivals, MatchType.Competition, MatchStatus.Planned, new DateTime(2030, 3, 1), deleted: true);
            ShownViewModels.Match(rivals, MatchType.Friendly, MatchStatus.Planned, new DateTime(2030, 3, 1));
            ShownViewModels.Goals(ShownViewModels.Match(rivals, MatchType.Competition, MatchStatus.Finished, new DateTime(2020, 1, 1)), 2, 1);

            var competition = Browse(main, shown, MatchType.Competition);
            Assert.Equal("Competition matches", competition.Title);
            Assert.Equal(new[] { sooner.Id, later.Id }, competition.MatchesNewViewModel.Matches.Select(m => m.Id));
            Assert.Equal("01-04 10:30", competition.MatchesNewViewModel.Matches[0].FormattedResultDescription);
            Assert.Equal("Hurricanes - HC Rivals H1", competition.MatchesNewViewModel.Matches[0].FormattedTitle);
            Assert.False(competition.MatchesNewViewModel.NoMatches);
            Assert.Equal("(2 - 1) Win", Assert.Single(competition.MatchesOldViewModel.Matches).FormattedResultDescription);

            var friendly = Browse(main, shown, MatchType.Friendly);
            Assert.True(friendly.MatchesOldViewModel.NoMatches);
            Assert.Equal("No matches yet.", friendly.MatchesOldViewModel.NoMatchesText);
        }

        [Fact]
        public void PlayedResultsCountOnlyEachMatchsOwnGoalsNewestFirst()
        {
            var main = ShownViewModels.StartWithTeam(_app, out var shown);
            var rivals = ShownViewModels.Opponent("HC Rivals", "H1");
            ShownViewModels.Goals(ShownViewModels.Match(rivals, MatchType.Friendly, MatchStatus.Finished, new DateTime(2020, 1, 1)), 1, 3);
            ShownViewModels.Goals(ShownViewModels.Match(rivals, MatchType.Friendly, MatchStatus.Finished, new DateTime(2020, 2, 1)), 2, 2);
            ShownViewModels.Goals(ShownViewModels.Match(rivals, MatchType.Competition, MatchStatus.Finished, new DateTime(2020, 4, 1)), 5, 0);

            var friendly = Browse(main, shown, MatchType.Friendly);

            Assert.Equal(new[] { "(2 - 2) Draw", "(1 - 3) Loss" }, friendly.MatchesOldViewModel.Matches.Select(m => m.FormattedResultDescription));
        }

        [Fact]
        public void AMatchWhoseOpponentRowIsGoneIsLeftOutAndMarkedDeletedButADeletedOpponentsMatchStays()
        {
            var main = ShownViewModels.StartWithTeam(_app, out var shown);
            var hidden = ShownViewModels.Opponent("HC Hidden", "H1");
            hidden.IsDeleted = true;
            DatabaseHelper.Instance.Connection.Update(hidden);
            var stays = ShownViewModels.Match(hidden, MatchType.Competition, MatchStatus.Planned, new DateTime(2030, 4, 1));
            var orphan = ShownViewModels.Match(new Opponent { Id = 999 }, MatchType.Competition, MatchStatus.Planned, new DateTime(2030, 3, 1));

            var competition = Browse(main, shown, MatchType.Competition);

            Assert.Equal(stays.Id, Assert.Single(competition.MatchesNewViewModel.Matches).Id);
            Assert.True(DatabaseHelper.Instance.Connection.Get<Match>(orphan.Id).IsDeleted);
        }

        [Fact]
        public void PlanningAMatchTakesTheTeamsHalfLengthAnOpponentFromTheListAndSavesItPlanned()
        {
            var main = ShownViewModels.StartWithTeam(_app, out var shown, halfSeconds: 1800);
            var rivals = ShownViewModels.Opponent("HC Rivals", "H1");
            var statuses = new List<string>();
            var token = Mvx.Resolve<IMvxMessenger>().Subscribe<MatchStatusMessage>(m => statuses.Add((string)m.Sender));
            var list = Browse(main, shown, MatchType.Friendly).MatchesNewViewModel;
            Assert.True(list.NoMatches);

            list.AddMatch();
            var match = shown.Last<MatchViewModel>();
            Assert.Equal("-1", shown.Requests.Last().ParameterValues["id"]);
            match.RegisterForMessages();
            Assert.Equal((true, MatchType.Friendly, "30 minutes", "No opponent selected"),
                (match.IsNewMatch, match.MatchType, match.HalfDurationValue, match.SelectedOpponentText));

            Assert.False(match.Save());
            Assert.Equal("Please select an opponent first.", Assert.IsType<RecordingUserDialogs.AlertRecord>(RecordingUserDialogs.Shown.Last()).Message);
            Assert.Empty(DatabaseHelper.Instance.Connection.Table<Match>().ToList());

            match.NavigateToOpponents();
            var opponents = shown.Last<OpponentsViewModel>();
            opponents.LoadData(opponents.CurrentOpponentId);
            // OpponentsView hands the tapped row back under this message and closes the list.
            Mvx.Resolve<IMvxMessenger>().Publish(new OpponentSelectedMessage(opponents.Opponents.Single()));
            Assert.Equal("HC Rivals H1", match.SelectedOpponentText);

            match.SetMatchType(MatchType.Competition);
            match.UpdateDate(new DateTime(2031, 6, 7));
            match.UpdateTime(19, 45);
            match.Match.HomeMatch = false;
            RecordingUserDialogs.Answers.Enqueue("35 minutes");
            match.PresentOptionsDialog();
            Assert.True(match.Save());
            match.UnregisterForMessages();

            var saved = DatabaseHelper.Instance.Connection.Table<Match>().Single();
            Assert.Equal((rivals.Id, MatchType.Competition, MatchStatus.Planned, new DateTime(2031, 6, 7, 19, 45, 0), false, 2100),
                (saved.OpponentId, saved.MatchType, saved.MatchStatus, saved.Scheduled, saved.HomeMatch, saved.Duration));
            Assert.Equal("Added|The match has been added.", statuses.Single());
            token.Dispose();
        }

        [Fact]
        public void EditingAPlannedMatchLoadsItsValuesAndUpdatesTheSameRow()
        {
            var main = ShownViewModels.StartWithTeam(_app, out var shown);
            var rivals = ShownViewModels.Opponent("HC Rivals", "H1");
            var other = ShownViewModels.Opponent("MHC Other", "H2");
            var planned = ShownViewModels.Match(rivals, MatchType.Competition, MatchStatus.Planned, new DateTime(2030, 4, 1, 10, 30, 0));
            var statuses = new List<string>();
            var token = Mvx.Resolve<IMvxMessenger>().Subscribe<MatchStatusMessage>(m => statuses.Add((string)m.Sender));
            var list = Browse(main, shown, MatchType.Competition).MatchesNewViewModel;

            RecordingUserDialogs.Answers.Enqueue(list.EditMatchText);
            list.ItemCommand.Execute(list.Matches.Single());
            ShownViewModels.WaitFor(() => shown.ViewModels.LastOrDefault() is MatchViewModel);
            var match = shown.Last<MatchViewModel>();
            match.RegisterForMessages();
            Assert.Equal((false, "HC Rivals H1", "01-04-2030", "10:30", "35 minutes", "Competition match"),
                (match.IsNewMatch, match.SelectedOpponentText, match.FormatttedDateText, match.FormattedTimeText, match.HalfDurationValue, match.SelectedMatchTypeText));

            match.NavigateToOpponents();
            var opponents = shown.Last<OpponentsViewModel>();
            opponents.LoadData(opponents.CurrentOpponentId);
            Assert.True(opponents.Opponents.Single(o => o.Id == rivals.Id).IsSelected);
            Mvx.Resolve<IMvxMessenger>().Publish(new OpponentSelectedMessage(opponents.Opponents.Single(o => o.Id == other.Id)));
            Assert.True(match.Save());

            var saved = DatabaseHelper.Instance.Connection.Table<Match>().Single();
            Assert.Equal((planned.Id, other.Id, MatchStatus.Planned), (saved.Id, saved.OpponentId, saved.MatchStatus));
            Assert.Equal("Saved|The match has been saved.", statuses.Single());
            token.Dispose();
        }

        [Fact]
        public async Task DeletingAMatchAsksThenHidesItTracksItAndReloadsTheList()
        {
            var main = ShownViewModels.StartWithTeam(_app, out var shown);
            var rivals = ShownViewModels.Opponent("HC Rivals", "H1");
            var kept = ShownViewModels.Match(rivals, MatchType.Competition, MatchStatus.Planned, new DateTime(2030, 4, 1));
            var gone = ShownViewModels.Match(rivals, MatchType.Competition, MatchStatus.Planned, new DateTime(2030, 5, 1));
            var played = ShownViewModels.Match(rivals, MatchType.Competition, MatchStatus.Finished, new DateTime(2020, 5, 1));
            var matches = Browse(main, shown, MatchType.Competition);
            global::Android.Gms.Analytics.Tracker.Hits.Clear();

            matches.MatchesNewViewModel.DeleteCommand.Execute(matches.MatchesNewViewModel.Matches[1]);
            Assert.False(DatabaseHelper.Instance.Connection.Get<Match>(gone.Id).IsDeleted);
            RecordingUserDialogs.Answers.Enqueue(true);
            matches.MatchesNewViewModel.DeleteCommand.Execute(matches.MatchesNewViewModel.Matches[1]);

            Assert.Equal("Are you sure you want to delete this match?", Assert.IsType<ConfirmConfig>(RecordingUserDialogs.Shown.Last()).Message);
            Assert.Equal(kept.Id, Assert.Single(matches.MatchesNewViewModel.Matches).Id);
            Assert.True(DatabaseHelper.Instance.Connection.Get<Match>(gone.Id).IsDeleted);
            Assert.Contains(global::Android.Gms.Analytics.Tracker.Hits, h => h.TryGetValue("&ea", out var a) && a == "DeleteMatch");
            Assert.Contains(global::Android.Support.Design.Widget.Snackbar.Shown, t => t.Contains("The match has been deleted."));

            RecordingUserDialogs.Answers.Enqueue(true);
            await matches.MatchesOldViewModel.HandleDeleteCommand(matches.MatchesOldViewModel.Matches.Single());
            Assert.True(matches.MatchesOldViewModel.NoMatches);
            Assert.True(DatabaseHelper.Instance.Connection.Get<Match>(played.Id).IsDeleted);
        }
    }
}
