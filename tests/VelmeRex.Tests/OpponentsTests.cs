/*
 * Tests the opponents list reached while planning a new match. OpenOpponents walks from the main
 * screen to that list, and Tap runs the command a row converter makes for an opponent, just as the
 * row's bindings do. The first test adds, edits, deletes and picks opponents, checking the sorted
 * list, the match's selection and the toasts counted from recorded snackbars. The second checks
 * the order of the save validations and that a failed save stores and announces nothing. Both use
 * the shared "App" collection fixture and its recording dialogs.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Acr.UserDialogs;
using Android.App;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Converters;
using Cirrious.MvvmCross.Plugins.Messenger;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Messages;
using VelmeRex.Core.Models;
using VelmeRex.Core.ViewModels.Matches;
using VelmeRex.Core.ViewModels.Matches.Opponents;
using VelmeRex.Android.Views.Matches;
using VelmeRex.Android.Views.Matches.Opponents;
using Xunit;
using Resource = VelmeRex.Android.Resource;

namespace VelmeRex.Tests
{
    [Collection("App")]
    public class OpponentsTests
    {
        private readonly AppFixture _app;

        public OpponentsTests(AppFixture app) { _app = app; }

        /// <summary>From the main screen to a new match and its opponents list, as the screens go.</summary>
        private (MatchViewModel, OpponentsViewModel) OpenOpponents()
        {
            var main = _app.StartWithTeam();
            // Opens whichever match type is listed first; nothing below depends on which type it
            // is.
            AppFixture.OnMainThread(() => main.MatchTypeViewModel.TypeClickCommand.Execute(main.MatchTypeViewModel.Types.First()));
            AppFixture.Tap(Resource.Id.fab, AppFixture.Tab<MatchesNewView>("child1"));
            var match = _app.Last<MatchViewModel>();
            AppFixture.Tap(Resource.Id.MatchView_Opponent_MainLayout);
            return (match, _app.Last<OpponentsViewModel>());
        }

        /// <summary>Taps a part of an opponent's row as its binding does: it runs the command the row's converter makes for the opponent.</summary>
        private static void Tap(IMvxValueConverter binding, Opponent opponent) =>
            AppFixture.OnMainThread(() => ((ICommand)binding.Convert(opponent, typeof(ICommand), null, CultureInfo.InvariantCulture)).Execute(null));

        [Fact]
        public void ManagingOpponentsWhilePlanningAMatchAddsEditsDeletesAndChoosesOne()
        {
            // The list starts empty, so NoOpponents is on.
            var (match, opponents) = OpenOpponents();
            Assert.True(opponents.NoOpponents);

            // Added out of order, so the list must sort by club name and then team name to give
            // the asserted order.
            foreach (var (club, team) in new[] { ("Zwaluwen", "H1"), ("Amsterdam", "H2"), ("Amsterdam", "H1") })
            {
                AppFixture.Tap(Resource.Id.OpponentsView_Add);
                var added = _app.Last<OpponentViewModel>();
                // Id "-1" opens an empty form whose button reads "Add". An existing opponent's
                // form reads "Save".
                Assert.Equal(("-1", "Add"), (_app.LastRequest.ParameterValues["id"], added.ButtonText));
                added.Opponent.ClubName = club;
                added.Opponent.TeamName = team;
                AppFixture.Tap(Resource.Id.OpponentView_Save);
                Assert.True(_app.Closed(added));
            }
            Assert.Equal(new[] { "Amsterdam H1", "Amsterdam H2", "Zwaluwen H1" }, opponents.Opponents.Select(o => o.FormattedName));

            // Index 2 is the third row after sorting, the only opponent of its club.
            Tap(new OpponentEditClickedValueConverter(), opponents.Opponents[2]);
            var edited = _app.Last<OpponentViewModel>();
            Assert.Equal(("Zwaluwen", "Save"), (edited.Opponent.ClubName, edited.ButtonText));
            edited.Opponent.TeamName = "H3";
            AppFixture.Tap(Resource.Id.OpponentView_Save);
            Assert.True(_app.Closed(edited));

            // The first long click has no answer queued, so it deletes nothing and the count stays
            // 3.
            Tap(new OpponentLongClickedValueConverter(), opponents.Opponents[1]);
            Assert.Equal(3, opponents.Opponents.Count);
            RecordingUserDialogs.Answers.Enqueue(true);
            Tap(new OpponentLongClickedValueConverter(), opponents.Opponents[1]);
            Assert.Equal("Are you sure you want to delete this opponent?", Assert.IsType<ConfirmConfig>(RecordingUserDialogs.Shown.Last()).Message);
            // The second long click, answered yes, removes the row at index 1, and the edited
            // opponent now reads H3.
            Assert.Equal(new[] { "Amsterdam H1", "Zwaluwen H3" }, opponents.Opponents.Select(o => o.FormattedName));

            // OpponentsView hands the tapped row back to the match and closes the list.
            Tap(new OpponentClickedValueConverter(), opponents.Opponents[1]);
            Assert.True(_app.Closed(opponents));
            Assert.Equal("Zwaluwen H3", match.SelectedOpponentText);

            AppFixture.Tap(Resource.Id.MatchView_Opponent_MainLayout);
            var again = _app.Last<OpponentsViewModel>();
            // Reopening the list marks only the chosen opponent, now at index 1 after the
            // deletion.
            Assert.Equal(new[] { false, true }, again.Opponents.Select(o => o.IsSelected));
            AppFixture.OnMainThread(() => ActivityHost.Top.OnBackPressed());

            AppFixture.Tap(Resource.Id.MatchView_SaveButton);
            Assert.True(_app.Closed(match));
            // The saved match stores the Id of the picked opponent.
            Assert.Equal(opponents.Opponents[1].Id, DatabaseHelper.Instance.Connection.Table<Match>().Single().OpponentId);

            // Each add and the save are announced twice: by the list screen (OpponentsView.OnAdded/OnSaved) and by its view model.
            Assert.Equal((6, 2), (Toasts("The opponent has been added."), Toasts("The opponent has been saved.")));
        }

        [Fact]
        public void AnOpponentNeedsAClubNameThenATeamNameAndNothingIsStoredWithoutThem()
        {
            var (_, opponents) = OpenOpponents();
            var messages = new List<MvxMessage>();
            var messenger = Mvx.Resolve<IMvxMessenger>();
            // Subscribes to OpponentAddedMessage so the test can prove a failed save sends none.
            var token = messenger.Subscribe<OpponentAddedMessage>(messages.Add);
            AppFixture.Tap(Resource.Id.OpponentsView_Add);
            var opponent = _app.Last<OpponentViewModel>();

            opponent.Opponent.TeamName = "H1";
            // The club name is checked first: with only a team name, the alert names the club
            // field.
            AppFixture.Tap(Resource.Id.OpponentView_Save);
            Assert.Equal(("Please enter the club name.", "Club name"), Alert());
            opponent.Opponent.ClubName = "Zwaluwen";
            // With the club filled and the team emptied, the team-name check fires next.
            opponent.Opponent.TeamName = "";
            AppFixture.Tap(Resource.Id.OpponentView_Save);
            Assert.Equal(("Please enter the team name.", "Team name"), Alert());
            Assert.False(_app.Closed(opponent));

            Assert.Empty(DatabaseHelper.Instance.Connection.Table<Opponent>().ToList());
            Assert.Empty(messages);
            token.Dispose();
        }

        /// <summary>
        /// Counts the recorded snackbar texts that contain the given text, holding a lock on Shown
        /// while enumerating it.
        /// </summary>
        private static int Toasts(string text)
        {
            lock (global::Android.Support.Design.Widget.Snackbar.Shown)
                return global::Android.Support.Design.Widget.Snackbar.Shown.Count(t => t.Contains(text));
        }

        /// <summary>
        /// Returns the message and title of the last recorded dialog. IsType fails the test if that
        /// dialog was not an alert.
        /// </summary>
        private static (string, string) Alert()
        {
            var alert = Assert.IsType<RecordingUserDialogs.AlertRecord>(RecordingUserDialogs.Shown.Last());
            return (alert.Message, alert.Title);
        }
    }
}
