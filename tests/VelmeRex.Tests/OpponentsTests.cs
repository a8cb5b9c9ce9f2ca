using System.Collections.Generic;
using System.Linq;
using Acr.UserDialogs;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Messages;
using VelmeRex.Core.Models;
using VelmeRex.Core.ViewModels.Matches;
using VelmeRex.Core.ViewModels.Matches.Opponents;
using Xunit;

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
            main.MatchTypeViewModel.TypeClickCommand.Execute(main.MatchTypeViewModel.Types.First());
            _app.Last<MatchesViewModel>().MatchesNewViewModel.AddMatch();
            var match = _app.Last<MatchViewModel>();
            match.RegisterForMessages();
            match.NavigateToOpponents();
            var opponents = _app.Last<OpponentsViewModel>();
            opponents.RegisterForMessages();
            opponents.LoadData(opponents.CurrentOpponentId);
            return (match, opponents);
        }

        [Fact]
        public void ManagingOpponentsWhilePlanningAMatchAddsEditsDeletesAndChoosesOne()
        {
            var (match, opponents) = OpenOpponents();
            Assert.True(opponents.NoOpponents);

            foreach (var (club, team) in new[] { ("Zwaluwen", "H1"), ("Amsterdam", "H2"), ("Amsterdam", "H1") })
            {
                opponents.AddOpponent();
                var added = _app.Last<OpponentViewModel>();
                Assert.Equal(("-1", "Add"), (_app.LastRequest.ParameterValues["id"], added.ButtonText));
                added.Opponent.ClubName = club;
                added.Opponent.TeamName = team;
                Assert.True(added.Save());
                opponents.LoadData(opponents.CurrentOpponentId);
            }
            Assert.Equal(new[] { "Amsterdam H1", "Amsterdam H2", "Zwaluwen H1" }, opponents.Opponents.Select(o => o.FormattedName));
            AppFixture.WaitFor(() => Toasts("The opponent has been added.") == 3);

            opponents.ItemClickCommand.Execute(opponents.Opponents[2]);
            var edited = _app.Last<OpponentViewModel>();
            Assert.Equal(("Zwaluwen", "Save"), (edited.Opponent.ClubName, edited.ButtonText));
            edited.Opponent.TeamName = "H3";
            Assert.True(edited.Save());
            opponents.LoadData(opponents.CurrentOpponentId);
            AppFixture.WaitFor(() => Toasts("The opponent has been saved.") == 1);

            opponents.ItemLongClickCommand.Execute(opponents.Opponents[1]);
            Assert.Equal(3, opponents.Opponents.Count);
            RecordingUserDialogs.Answers.Enqueue(true);
            opponents.ItemLongClickCommand.Execute(opponents.Opponents[1]);
            Assert.Equal("Are you sure you want to delete this opponent?", Assert.IsType<ConfirmConfig>(RecordingUserDialogs.Shown.Last()).Message);
            Assert.Equal(new[] { "Amsterdam H1", "Zwaluwen H3" }, opponents.Opponents.Select(o => o.FormattedName));

            // OpponentsView hands the tapped row back under this message and closes the list.
            Mvx.Resolve<IMvxMessenger>().Publish(new OpponentSelectedMessage(opponents.Opponents[1]));
            opponents.UnregisterForMessages();
            Assert.Equal("Zwaluwen H3", match.SelectedOpponentText);
            Assert.True(match.Save());
            Assert.Equal(opponents.Opponents[1].Id, DatabaseHelper.Instance.Connection.Table<Match>().Single().OpponentId);

            match.NavigateToOpponents();
            var again = _app.Last<OpponentsViewModel>();
            again.LoadData(again.CurrentOpponentId);
            Assert.Equal(new[] { false, true }, again.Opponents.Select(o => o.IsSelected));
        }

        [Fact]
        public void AnOpponentNeedsAClubNameThenATeamNameAndNothingIsStoredWithoutThem()
        {
            var (_, opponents) = OpenOpponents();
            var messages = new List<MvxMessage>();
            var messenger = Mvx.Resolve<IMvxMessenger>();
            var token = messenger.Subscribe<OpponentAddedMessage>(messages.Add);
            opponents.AddOpponent();
            var opponent = _app.Last<OpponentViewModel>();

            opponent.Opponent.TeamName = "H1";
            Assert.False(opponent.Save());
            Assert.Equal(("Please enter the club name.", "Club name"), Alert());
            opponent.Opponent.ClubName = "Zwaluwen";
            opponent.Opponent.TeamName = "";
            Assert.False(opponent.Save());
            Assert.Equal(("Please enter the team name.", "Team name"), Alert());

            Assert.Empty(DatabaseHelper.Instance.Connection.Table<Opponent>().ToList());
            Assert.Empty(messages);
            token.Dispose();
        }

        private static int Toasts(string text)
        {
            lock (global::Android.Support.Design.Widget.Snackbar.Shown)
                return global::Android.Support.Design.Widget.Snackbar.Shown.Count(t => t.Contains(text));
        }

        private static (string, string) Alert()
        {
            var alert = Assert.IsType<RecordingUserDialogs.AlertRecord>(RecordingUserDialogs.Shown.Last());
            return (alert.Message, alert.Title);
        }
    }
}
