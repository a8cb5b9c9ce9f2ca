/*
 * Drives the matches screens end to end through the app fixture. Each test seeds rows with the
 * TestData helpers and Goals, then opens a match type's screen through Browse. It then runs
 * commands or taps views on the main thread and checks view-model state, stored rows, dialogs,
 * snackbars, analytics hits and messenger messages. Browse and TapOpponent call the same commands
 * the list bindings would, so the tests exercise view-model code directly. The "App" collection
 * gives every test class in it one shared AppFixture, and xUnit runs those classes one at a time,
 * so the static recorders and the database are not used concurrently.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Android.App;
using Android.Support.Design.Widget;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Messages;
using VelmeRex.Core.Models;
using VelmeRex.Core.ViewModels;
using VelmeRex.Core.ViewModels.Matches;
using VelmeRex.Core.ViewModels.Matches.Opponents;
using VelmeRex.Android.Views.Matches;
using VelmeRex.Android.Views.Matches.Opponents;
using Xunit;
using static VelmeRex.Tests.TestData;
using Resource = VelmeRex.Android.Resource;

namespace VelmeRex.Tests
{
    [Collection("App")]
    public class MatchesTests
    {
        /// <summary>
        /// Shared fixture that starts the app and records the view models it creates, the
        /// navigation requests it makes and the screens it closes.
        /// </summary>
        private readonly AppFixture _app;

        public MatchesTests(AppFixture app) { _app = app; }

        /// <summary>
        /// Returns the MatchesViewModel the fixture created last, which is the screen the click
        /// just opened. Single throws if the type list holds no entry, or more than one, for the
        /// type.
        /// </summary>
        private MatchesViewModel Browse(MainViewModel main, MatchType type)
        {
            // The type list's ItemClick binding runs TypeClickCommand; the two tabs load and track on resume.
            AppFixture.OnMainThread(() => main.MatchTypeViewModel.TypeClickCommand.Execute(main.MatchTypeViewModel.Types.Single(t => t.MatchType == type)));
            return _app.Last<MatchesViewModel>();
        }

        /// <summary>Taps an opponent's row in the opponents list: its Click binding runs the command OpponentClickedValueConverter makes for the row.</summary>
        private static void TapOpponent(Opponent opponent) =>
            AppFixture.OnMainThread(() => ((ICommand)new OpponentClickedValueConverter().Convert(opponent, typeof(ICommand), null, CultureInfo.InvariantCulture)).Execute(null));

        /// <summary>
        /// Inserts one GoalAhead row per ahead and one GoalAgainst row per against straight into
        /// the database, so the lists must derive a played match's result from these rows. Counts
        /// of zero or less insert nothing. Example: Goals(m, 2, 1) adds three rows, and the played
        /// list reads "(2 - 1) Win".
        /// </summary>
        private static void Goals(Match match, int ahead, int against)
        {
            for (var i = 0; i < ahead; i++)
                DatabaseHelper.Instance.Connection.Insert(new MatchEvent { MatchId = match.Id, Type = MatchEventType.GoalAhead });
            for (var i = 0; i < against; i++)
                DatabaseHelper.Instance.Connection.Insert(new MatchEvent { MatchId = match.Id, Type = MatchEventType.GoalAgainst });
        }

        [Fact]
        public void BrowsingATypeListsItsPlannedMatchesSoonestFirstAndItsPlayedMatchesWithTheirResult()
        {
            var main = _app.StartWithTeam();
            // Every match in this test is a home match against this opponent, so titles put the
            // team's own name first.
            var rivals = Opponent("HC Rivals", "H1");
            // Inserted before sooner, so the asserted order can only come from sorting by
            // scheduled time, not insert order.
            var later = Match(rivals, true, MatchType.Competition, MatchStatus.Planned, new DateTime(2030, 5, 2, 14, 0, 0));
            var sooner = Match(rivals, true, MatchType.Competition, MatchStatus.Planned, new DateTime(2030, 4, 1, 10, 30, 0));
            // A deleted competition match and a friendly match, neither of which may appear in the
            // competition planned list.
            Match(rivals, true, MatchType.Competition, MatchStatus.Planned, new DateTime(2030, 3, 1), deleted: true);
            Match(rivals, true, MatchType.Friendly, MatchStatus.Planned, new DateTime(2030, 3, 1));
            Goals(Match(rivals, true, MatchType.Competition, MatchStatus.Finished, new DateTime(2020, 1, 1)), 2, 1);

            var competition = Browse(main, MatchType.Competition);
            Assert.Equal("Competition matches", competition.Title);
            // Soonest first: sooner is listed before later, although later was inserted first.
            Assert.Equal(new[] { sooner.Id, later.Id }, competition.MatchesNewViewModel.Matches.Select(m => m.Id));
            // A planned match shows day-month and time in place of a result.
            Assert.Equal("01-04 10:30", competition.MatchesNewViewModel.Matches[0].FormattedResultDescription);
            Assert.Equal("Hurricanes - HC Rivals H1", competition.MatchesNewViewModel.Matches[0].FormattedTitle);
            Assert.False(competition.MatchesNewViewModel.NoMatches);
            // The played tab derives "(2 - 1) Win" from the two ahead and one against goal rows.
            Assert.Equal("(2 - 1) Win", Assert.Single(competition.MatchesOldViewModel.Matches).FormattedResultDescription);

            // Back leaves the competition screen before the friendly type is opened from the main
            // screen.
            AppFixture.OnMainThread(() => ActivityHost.Top.OnBackPressed());
            var friendly = Browse(main, MatchType.Friendly);
            // The friendly planned match exists but no friendly match was played, so only the
            // played tab reports none.
            Assert.True(friendly.MatchesOldViewModel.NoMatches);
            Assert.Equal("No matches have been played yet.", friendly.MatchesOldViewModel.NoMatchesText);
        }

        [Fact]
        public void PlayedResultsCountOnlyEachMatchsOwnGoalsNewestFirst()
        {
            var main = _app.StartWithTeam();
            var rivals = Opponent("HC Rivals", "H1");
            // A loss and a draw of the friendly type, plus a competition win whose five goals must
            // not count toward either friendly row.
            Goals(Match(rivals, true, MatchType.Friendly, MatchStatus.Finished, new DateTime(2020, 1, 1)), 1, 3);
            Goals(Match(rivals, true, MatchType.Friendly, MatchStatus.Finished, new DateTime(2020, 2, 1)), 2, 2);
            Goals(Match(rivals, true, MatchType.Competition, MatchStatus.Finished, new DateTime(2020, 4, 1)), 5, 0);

            var friendly = Browse(main, MatchType.Friendly);

            // Newest first: the later draw comes before the earlier loss, and each row counts only
            // its own match's goals.
            Assert.Equal(new[] { "(2 - 2) Draw", "(1 - 3) Loss" }, friendly.MatchesOldViewModel.Matches.Select(m => m.FormattedResultDescription));
        }

        [Fact]
        public void AMatchWhoseOpponentRowIsGoneIsLeftOutAndMarkedDeletedButADeletedOpponentsMatchStays()
        {
            var main = _app.StartWithTeam();
            var hidden = Opponent("HC Hidden", "H1");
            // Marking the opponent itself deleted must not hide its matches.
            hidden.IsDeleted = true;
            DatabaseHelper.Instance.Connection.Update(hidden);
            var stays = Match(hidden, true, MatchType.Competition, MatchStatus.Planned, new DateTime(2030, 4, 1));
            // No opponent row has Id 999, so this match refers to nothing.
            var orphan = Match(new Opponent { Id = 999 }, true, MatchType.Competition, MatchStatus.Planned, new DateTime(2030, 3, 1));

            var competition = Browse(main, MatchType.Competition);

            Assert.Equal(stays.Id, Assert.Single(competition.MatchesNewViewModel.Matches).Id);
            // Loading the list also writes IsDeleted to the orphan's stored row, not only leaving
            // it out of the view.
            Assert.True(DatabaseHelper.Instance.Connection.Get<Match>(orphan.Id).IsDeleted);
        }

        [Fact]
        public void PlanningAMatchTakesTheTeamsHalfLengthAnOpponentFromTheListAndSavesItPlanned()
        {
            // A half length of 1800 seconds is shown as "30 minutes" on a new match.
            var main = _app.StartWithTeam(halfSeconds: 1800);
            var rivals = Opponent("HC Rivals", "H1");
            var statuses = new List<string>();
            // Records each MatchStatusMessage's Sender, which is cast to a string such as
            // "Added|The match has been added.". The token is disposed at the end.
            var token = Mvx.Resolve<IMvxMessenger>().Subscribe<MatchStatusMessage>(m => statuses.Add((string)m.Sender));
            var list = Browse(main, MatchType.Friendly).MatchesNewViewModel;
            Assert.True(list.NoMatches);

            // The fab sits in the planned tab, child1. Tapping it asks for the match with id "-1",
            // which opens as a new match.
            AppFixture.Tap(Resource.Id.fab, AppFixture.Tab<MatchesNewView>("child1"));
            var match = _app.Last<MatchViewModel>();
            Assert.Equal("-1", _app.LastRequest.ParameterValues["id"]);
            Assert.Equal((true, MatchType.Friendly, "30 minutes", "No opponent selected"),
                (match.IsNewMatch, match.MatchType, match.HalfDurationValue, match.SelectedOpponentText));

            // Saving without an opponent shows an alert, stores no row and leaves the match screen
            // open.
            AppFixture.Tap(Resource.Id.MatchView_SaveButton);
            Assert.Equal("Please select an opponent first.", Assert.IsType<RecordingUserDialogs.AlertRecord>(RecordingUserDialogs.Shown.Last()).Message);
            Assert.Empty(DatabaseHelper.Instance.Connection.Table<Match>().ToList());
            Assert.False(_app.Closed(match));

            AppFixture.Tap(Resource.Id.MatchView_Opponent_MainLayout);
            var opponents = _app.Last<OpponentsViewModel>();
            // Tapping the only opponent closes the list and fills the match's opponent text from
            // the club and team names.
            TapOpponent(opponents.Opponents.Single());
            Assert.True(_app.Closed(opponents));
            Assert.Equal("HC Rivals H1", match.SelectedOpponentText);

            // An answer queued before a tap is what the recording dialogs return to the next
            // prompt; this one chooses the match type.
            RecordingUserDialogs.Answers.Enqueue("Competition match");
            AppFixture.Tap(Resource.Id.MatchView_MatchType_MainLayout);
            // The pickers open at the match's date and time and report the pick queued; with none queued the user cancelled.
            DatePickerDialog.Picks.Enqueue(new DateTime(2031, 6, 7));
            AppFixture.Tap(Resource.Id.MatchView_Date_MainLayout);
            TimePickerDialog.Picks.Enqueue((19, 45));
            AppFixture.Tap(Resource.Id.MatchView_Time_MainLayout);
            // These second date and time taps have nothing queued, so they act as cancels. Shown
            // confirms the pickers now open at the date and time already picked.
            AppFixture.Tap(Resource.Id.MatchView_Date_MainLayout);
            AppFixture.Tap(Resource.Id.MatchView_Time_MainLayout);
            Assert.Equal(new DateTime(2031, 6, 7), DatePickerDialog.Shown.Last());
            Assert.Equal((19, 45), TimePickerDialog.Shown.Last());
            // Home or away: a tap checks a radio button and the group unchecks the other.
            var away = ActivityHost.Top.FindViewById<RadioButton>(Resource.Id.MatchView_AwayRadio);
            var home = ActivityHost.Top.FindViewById<RadioButton>(Resource.Id.MatchView_HomeRadio);
            AppFixture.OnMainThread(() => away.PerformClick());
            Assert.False(match.Match.HomeMatch);
            AppFixture.OnMainThread(() => home.PerformClick());
            Assert.Equal((true, false, true), (home.Checked, away.Checked, match.Match.HomeMatch));
            // The duration is stored in seconds: 35 minutes × 60 = 2100.
            RecordingUserDialogs.Answers.Enqueue("35 minutes");
            AppFixture.Tap(Resource.Id.MatchView_Duration_MainLayout);
            AppFixture.Tap(Resource.Id.MatchView_SaveButton);
            Assert.True(_app.Closed(match));

            // Single also proves the failed save left no extra row. The picked date and time are
            // combined into one Scheduled value.
            var saved = DatabaseHelper.Instance.Connection.Table<Match>().Single();
            Assert.Equal((rivals.Id, MatchType.Competition, MatchStatus.Planned, new DateTime(2031, 6, 7, 19, 45, 0), true, 2100),
                (saved.OpponentId, saved.MatchType, saved.MatchStatus, saved.Scheduled, saved.HomeMatch, saved.Duration));
            Assert.Equal("Added|The match has been added.", statuses.Single());
            token.Dispose();
        }

        [Fact]
        public void EditingAPlannedMatchLoadsItsValuesAndUpdatesTheSameRow()
        {
            var main = _app.StartWithTeam();
            var rivals = Opponent("HC Rivals", "H1");
            var other = Opponent("MHC Other", "H2");
            var planned = Match(rivals, true, MatchType.Competition, MatchStatus.Planned, new DateTime(2030, 4, 1, 10, 30, 0));
            var statuses = new List<string>();
            // Collects the status messages so the test can check that an edit reports "Saved"
            // rather than "Added".
            var token = Mvx.Resolve<IMvxMessenger>().Subscribe<MatchStatusMessage>(m => statuses.Add((string)m.Sender));
            var matches = Browse(main, MatchType.Competition);
            var list = matches.MatchesNewViewModel;
            // The list is left for a new match and shown again (stopped and started) before the edit.
            AppFixture.Tap(Resource.Id.fab, AppFixture.Tab<MatchesNewView>("child1"));
            AppFixture.Back();

            // The item command asks what to do with the match. The queued EditMatchText answer
            // picks editing.
            RecordingUserDialogs.Answers.Enqueue(list.EditMatchText);
            AppFixture.OnMainThread(() => list.ItemCommand.Execute(list.Matches.Single()));
            var match = _app.Last<MatchViewModel>();
            // An existing match opens with its own stored values, not those of a new match.
            Assert.Equal((false, "HC Rivals H1", "01-04-2030", "10:30", "35 minutes", "Competition match"),
                (match.IsNewMatch, match.SelectedOpponentText, match.FormatttedDateText, match.FormattedTimeText, match.HalfDurationValue, match.SelectedMatchTypeText));

            AppFixture.Tap(Resource.Id.MatchView_Opponent_MainLayout);
            var opponents = _app.Last<OpponentsViewModel>();
            // The opponents list marks the match's current opponent as selected.
            Assert.True(opponents.Opponents.Single(o => o.Id == rivals.Id).IsSelected);
            TapOpponent(opponents.Opponents.Single(o => o.Id == other.Id));
            AppFixture.Tap(Resource.Id.MatchView_SaveButton);
            Assert.True(_app.Closed(match));

            var saved = DatabaseHelper.Instance.Connection.Table<Match>().Single();
            // The same Id and still a single row: the edit updates the seeded match in place.
            Assert.Equal((planned.Id, other.Id, MatchStatus.Planned), (saved.Id, saved.OpponentId, saved.MatchStatus));
            Assert.Equal("Saved|The match has been saved.", statuses.Single());
            // Exactly one snackbar carries the saved text.
            Assert.Single(Snackbar.Shown, text => text.Contains("The match has been saved."));
            token.Dispose();

            // The close icon closes the list.
            AppFixture.TapNavigation();
            Assert.True(_app.Closed(matches));
        }

        [Fact]
        public void DeletingAMatchAsksThenHidesItTracksItAndReloadsTheList()
        {
            var main = _app.StartWithTeam();
            var rivals = Opponent("HC Rivals", "H1");
            var kept = Match(rivals, true, MatchType.Competition, MatchStatus.Planned, new DateTime(2030, 4, 1));
            var gone = Match(rivals, true, MatchType.Competition, MatchStatus.Planned, new DateTime(2030, 5, 1));
            var matches = Browse(main, MatchType.Competition);
            // Clearing the recorded analytics hits leaves only hits from the delete to be checked
            // below.
            global::Android.Gms.Analytics.Tracker.Hits.Clear();

            // The list's ItemLongClick binding runs DeleteCommand.
            AppFixture.OnMainThread(() => matches.MatchesNewViewModel.DeleteCommand.Execute(matches.MatchesNewViewModel.Matches[1]));
            // With no answer queued, the delete command leaves the match undeleted.
            Assert.False(DatabaseHelper.Instance.Connection.Get<Match>(gone.Id).IsDeleted);
            RecordingUserDialogs.Answers.Enqueue(true);
            // Index 1 is the later match, because planned matches are sorted soonest first.
            AppFixture.OnMainThread(() => matches.MatchesNewViewModel.DeleteCommand.Execute(matches.MatchesNewViewModel.Matches[1]));

            Assert.Equal("Are you sure you want to delete this match?", Assert.IsType<ConfirmConfig>(RecordingUserDialogs.Shown.Last()).Message);
            Assert.Equal(kept.Id, Assert.Single(matches.MatchesNewViewModel.Matches).Id);
            // Deletion is soft: the row stays with IsDeleted set, and the list reloads without it.
            Assert.True(DatabaseHelper.Instance.Connection.Get<Match>(gone.Id).IsDeleted);
            // The tracked event's action field, under the key "&ea", names the delete.
            Assert.Contains(global::Android.Gms.Analytics.Tracker.Hits, h => h.TryGetValue("&ea", out var a) && a == "DeleteMatch");
            Assert.Contains(global::Android.Support.Design.Widget.Snackbar.Shown, t => t.Contains("The match has been deleted."));
        }

        [Fact]
        public void DeletingAPlayedMatchFromThePlayedTabAsksFirst()
        {
            var main = _app.StartWithTeam();
            var played = Match(Opponent("HC Rivals", "H1"), true, MatchType.Competition, MatchStatus.Finished, new DateTime(2020, 5, 1));
            Browse(main, MatchType.Competition);
            // The played tab, child2, is reached through its view's ViewModel.
            var playedTab = (MatchesOldViewModel)AppFixture.Tab<MatchesOldView>("child2").ViewModel;

            // The played list's ItemLongClick binding runs DeleteCommand: answered no, then yes.
            RecordingUserDialogs.Answers.Enqueue(false);
            AppFixture.OnMainThread(() => playedTab.DeleteCommand.Execute(playedTab.Matches.Single()));
            // The played tab asks with its own wording. A "no" keeps the match in the list and
            // unchanged in the database.
            Assert.Equal("Are you sure you want to delete this played match?", Assert.IsType<ConfirmConfig>(RecordingUserDialogs.Shown.Last()).Message);
            Assert.Equal(played.Id, playedTab.Matches.Single().Id);
            Assert.False(DatabaseHelper.Instance.Connection.Get<Match>(played.Id).IsDeleted);

            RecordingUserDialogs.Answers.Enqueue(true);
            AppFixture.OnMainThread(() => playedTab.DeleteCommand.Execute(playedTab.Matches.Single()));
            // After a "yes" the list is empty, so NoMatches turns on.
            Assert.Empty(playedTab.Matches);
            Assert.True(playedTab.NoMatches);
            Assert.True(DatabaseHelper.Instance.Connection.Get<Match>(played.Id).IsDeleted);
        }
    }
}
