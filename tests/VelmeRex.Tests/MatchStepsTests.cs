using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Acr.UserDialogs;
using Cirrious.CrossCore;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.MatchPlayService;
using VelmeRex.Core.ViewModels.Matches.PlayedMatch;
using VelmeRex.Core.ViewModels.Matches.PlayMatch;
using VelmeRex.Core.ViewModels.Matches.PlayMatch.Match;
using Xunit;
using MatchModel = VelmeRex.Core.Models.Match;

namespace VelmeRex.Tests
{
    /// <summary>A match in four steps: attendance, preparation, live input and notes.</summary>
    [Collection("App")]
    public class MatchStepsTests
    {
        private readonly AppFixture _app;

        public MatchStepsTests(AppFixture app)
        {
            _app = app;
        }

        // name, goalie, defender, midfielder, striker
        private static readonly (string, bool, bool, bool, bool)[] Squad =
        {
            ("Anna", true, false, false, false),
            ("Bram", false, true, false, false), ("Chris", false, true, false, false), ("Daan", false, true, false, false),
            ("Eva", false, true, false, false), ("Femke", false, true, false, false),
            ("Gijs", false, false, true, false), ("Hanna", false, false, true, false), ("Ilse", false, false, true, false),
            ("Joost", false, false, true, false),
            ("Kim", false, false, false, true), ("Lars", false, false, false, true), ("Mila", false, false, false, true),
        };

        /// <summary>A team of eleven with thirteen players, an opponent and a planned match; then the app starts.</summary>
        private MatchModel Seed(int duration = 600, bool playerListCompleted = false, bool preparationCompleted = false, int players = 13, int formationId = 0)
        {
            AppFixture.EmptyDatabase();
            var db = DatabaseHelper.Instance.Connection;
            TestData.Team(city: "Utrecht", country: "NL");
            var number = 1;
            foreach (var (name, goalie, defender, midfielder, striker) in Squad.Take(players))
                db.Insert(new Player { Name = name, Number = number++, IsGoalie = goalie, IsDefender = defender, IsMidfielder = midfielder, IsStriker = striker });
            var opponent = TestData.Opponent("Tigers", "H1", "Zeist", "NL");
            var match = new MatchModel
            {
                Scheduled = DateTime.Now.AddDays(1), HomeMatch = true, Duration = duration, OpponentId = opponent.Id,
                MatchType = VelmeRex.Core.Models.MatchType.Competition, MatchStatus = MatchStatus.Planned,
                PlayerListCompleted = playerListCompleted, PreparationCompleted = preparationCompleted, FormationId = formationId,
            };
            db.Insert(match);
            _app.Start();
            return match;
        }

        private MatchActionViewModel OpenMatch(MatchModel match) => _app.Show<MatchActionViewModel>(match.Id);

        private static void SetStatus(MatchModel match, string name, MatchPlayerStatus status)
        {
            var db = DatabaseHelper.Instance.Connection;
            var player = db.Table<Player>().Single(p => p.Name == name);
            var row = db.Table<MatchPlayer>().Single(x => x.MatchId == match.Id && x.PlayerId == player.Id);
            row.MatchPlayerStatus = status;
            db.Update(row);
        }

        /// <summary>Step two as its screen opens it: the preparation view model with its line-up widget loaded.</summary>
        private MatchPreparationViewModel Prepare(MatchActionViewModel action)
        {
            action.StepTwoCommand.Execute();
            var preparation = _app.Last<MatchPreparationViewModel>();
            preparation.MatchLineUpWidgetViewModel.LoadData().Wait();
            return preparation;
        }

        private static MatchModel Stored(MatchModel match) => DatabaseHelper.Instance.Connection.Get<MatchModel>(match.Id);

        private static List<string> Names(IEnumerable<Player> players) => players.Select(p => p.Name).ToList();

        [Fact]
        public void MatchStepsOpenInOrderAsEachStepIsCompleted()
        {
            var match = Seed();
            var action = OpenMatch(match);
            Assert.True(action.GetWeather().Wait(TimeSpan.FromSeconds(10)));

            Assert.Equal(13, DatabaseHelper.Instance.Connection.Table<MatchPlayer>().Count(x => x.MatchId == match.Id));
            Assert.Equal(new[] { true, false, false, false }, new[] { action.MatchFaseOneEnabled, action.MatchFaseTwoEnabled, action.MatchFaseThreeEnabled, action.MatchFaseFourEnabled });

            action.StepTwoCommand.Execute();
            Assert.Single(_app.Shown);

            action.StepOneCommand.Execute();
            var list = _app.Last<MatchPlayerListViewModel>();
            Assert.Equal(match.Id, list.Match.Id);
            list.DoneCommand.Execute(null);
            action.LoadData(action.Match.Id);
            Assert.True(action.MatchFaseOneCompleted);
            Assert.True(action.MatchFaseTwoEnabled);
            Assert.False(action.MatchFaseThreeEnabled);

            var preparation = Prepare(action);
            Assert.Equal(match.Id, preparation.Match.Id);
            preparation.MarkPreparationComplete();
            action.LoadData(action.Match.Id);
            Assert.True(action.MatchFaseTwoCompleted);
            Assert.True(action.MatchFaseThreeEnabled);

            action.StepThreeCommand.Execute();
            var play = _app.Last<PlayMatchViewModel>();
            Assert.Equal(match.Id, play.Match.Id);
            Assert.Equal(match.Id, play.PlayMatchInputViewModel.Match.Id);

            var played = Stored(match);
            played.MatchStatus = MatchStatus.Finished;
            DatabaseHelper.Instance.Connection.Update(played);
            action.LoadData(action.Match.Id);
            Assert.True(action.MatchFaseFourEnabled);
            Assert.Equal("(0 - 0) Draw", action.MatchDescription);
            action.StepFourCommand.Execute();
            Assert.Equal(typeof(PlayedMatchViewModel), _app.LastRequest.ViewModelType);
            Assert.Equal(string.Empty + match.Id, _app.LastRequest.ParameterValues["id"]);
        }

        [Fact]
        public void AttendanceStoresEachPlayersStatusAndDoneCompletesTheList()
        {
            var match = Seed();
            OpenMatch(match).StepOneCommand.Execute();
            var list = _app.Last<MatchPlayerListViewModel>();
            Assert.False(list.NoPlayers);
            Assert.Equal(Squad.Select(s => s.Item1), list.Players.Select(p => p.Player.Name));
            Assert.All(list.Players, p => Assert.Equal("Starting lineup", p.StatusAsText));

            var choices = new[] { ("Bram", "Not present", MatchPlayerStatus.NotPresent), ("Chris", "Injured", MatchPlayerStatus.Injured), ("Daan", "Substitute", MatchPlayerStatus.Sub) };
            foreach (var (name, option, status) in choices)
            {
                list.ItemCommand.Execute(list.Players.Single(p => p.Player.Name == name));
                var statusScreen = _app.Last<MatchPlayerStatusViewModel>();
                Assert.Equal(new[] { "Starting lineup", "Not present", "Injured", "Substitute" }, statusScreen.Options.Select(o => o.Name));
                statusScreen.ItemCommand.Execute(statusScreen.Options.Single(o => o.Name == option));
                Assert.True(_app.Closed(statusScreen));
                list.LoadData();
                var row = list.Players.Single(p => p.Player.Name == name);
                Assert.Equal(status, row.MatchPlayerStatus);
                Assert.Equal(option, row.StatusAsText);
                Assert.Equal(status, DatabaseHelper.Instance.Connection.Get<MatchPlayer>(row.Id).MatchPlayerStatus);
            }

            Assert.False(Stored(match).PlayerListCompleted);
            list.DoneCommand.Execute(null);
            Assert.True(Stored(match).PlayerListCompleted);
        }

        [Fact]
        public void PreparationPlacesThePlayersInTheFormationAndTheChosenLineUpIsPlayed()
        {
            var match = Seed(playerListCompleted: true);
            var action = OpenMatch(match);
            var preparation = Prepare(action);
            var lineUp = preparation.MatchLineUpWidgetViewModel;
            lineUp.RegisterForMessages();

            Assert.True(lineUp.EnoughPlayers);
            Assert.Equal("4-3-3 A", lineUp.SelectedFormation.Name);
            Assert.Equal(new[] { "Anna", "Bram", "Chris", "Daan", "Eva", "Gijs", "Hanna", "Ilse", "Kim", "Lars", "Mila" }, Names(lineUp.LinedUp));
            Assert.Equal(new[] { "Femke", "Joost" }, Names(lineUp.Substitutes));

            lineUp.FormationCommand.Execute(null);
            var select = _app.Last<MatchSelectFormationViewModel>();
            Assert.Equal(11, select.Formations.Count);
            var threeFourThree = select.Formations.Single(f => f.Name == "3-4-3");
            select.ItemCommand.Execute(threeFourThree);
            Assert.True(_app.Closed(select));
            Assert.Same(threeFourThree, lineUp.SelectedFormation);

            lineUp.SwapPlayers(false, true, 1, 0);   // Bram to the bench, Femke on
            lineUp.SwapPlayers(false, false, 4, 8);  // Eva and Kim change places
            var chosen = new[] { "Anna", "Femke", "Chris", "Daan", "Kim", "Gijs", "Hanna", "Ilse", "Eva", "Lars", "Mila" };
            Assert.Equal(chosen, Names(lineUp.LinedUp));
            Assert.Equal(new[] { "Bram", "Joost" }, Names(lineUp.Substitutes));

            preparation.MarkPreparationComplete();
            lineUp.UnregisterForMessages();
            Assert.True(_app.Closed(preparation));
            var stored = Stored(match);
            Assert.True(stored.PreparationCompleted);
            Assert.Equal(select.Formations.IndexOf(threeFourThree), stored.FormationId);

            action.LoadData(match.Id);
            action.StepThreeCommand.Execute();
            var tactics = _app.Last<PlayMatchViewModel>().PlayMatchTacticsViewModel.MatchLineUpWidgetViewModel;
            Assert.Equal("3-4-3", tactics.SelectedFormation.Name);
            Assert.Equal(chosen, Names(tactics.LinedUp));
            Assert.Equal(new[] { "Bram", "Joost" }, Names(tactics.Substitutes));
        }

        /// <summary>The match screen as its three tabs open it: input, tactics (line-up widget) and notes.</summary>
        private PlayMatchViewModel OpenPlayMatch(MatchModel match)
        {
            OpenMatch(match).StepThreeCommand.Execute();
            global::Android.App.ActivityHost.RunUntilIdle();
            return _app.Last<PlayMatchViewModel>();
        }

        /// <summary>What the screen's clock button does when the clock is not running.</summary>
        private static void ClockButton(PlayMatchInputViewModel input)
        {
            input.TimerText = string.Empty;
            input.StartHalf();
        }

        private static void CloseScreen(PlayMatchViewModel play)
        {
            global::Android.App.ActivityHost.Top.Finish();
            global::Android.App.ActivityHost.RunUntilIdle();
        }

        [Fact]
        public void LiveInputLogsAPlayedMatchAndStoresItFinished()
        {
            var match = Seed(duration: 2, playerListCompleted: true, preparationCompleted: true);
            var play = OpenPlayMatch(match);
            var input = play.PlayMatchInputViewModel;
            var events = new Func<MatchEventType[]>(() => input.MatchEvents.Select(e => e.Type).Reverse().ToArray());

            ClockButton(input);
            Assert.Equal(MatchStatus.FirstHalf, input.Status);
            Assert.True(input.TimerIsRunning);
            Assert.True(input.InputControlsEnabled);
            Assert.Equal(new[] { MatchEventType.MatchStarted, MatchEventType.FirstHalfStarted }, events());
            Assert.Equal("Match started in formation 4-3-3 A. Goalkeeper: Anna. Defence: Bram, Chris, Daan, Eva. Midfield: Gijs, Hanna, Ilse. Attack: Kim, Lars, Mila.",
                input.MatchEvents.Single(e => e.Type == MatchEventType.MatchStarted).Description);

            input.HandlePauseTimeCommand();
            Assert.True(input.TimeIsPauzed);
            var end = input.EndOffHalf;
            Thread.Sleep(300);
            input.HandleResumeTimeCommand();
            Assert.False(input.TimeIsPauzed);
            Assert.True(input.EndOffHalf >= end.AddMilliseconds(300));

            input.LoadGoalPlayers(false);
            Assert.Equal(new[] { "Unknown" }.Concat(Squad.Select(s => s.Item1)), Names(input.GoalPlayers));
            var kim = input.GoalPlayers.Single(p => p.Name == "Kim");
            RecordingUserDialogs.Answers.Enqueue(true);
            Assert.True(input.AddGoalEvent(false, kim, 0).Result);
            var lars = input.GoalPlayers.Single(p => p.Name == "Lars");
            input.AddEvent(new MatchEvent { PayLoad = lars.Name, SecondaryEventId = lars.Id, Type = MatchEventType.AssistAhead }, 1);
            Assert.Equal(MatchEventType.GoalAhead, input.MatchEvents[0].Type);
            Assert.Equal("Assist by Lars", input.MatchEvents[1].Description);

            input.LoadGoalPlayers(true);
            Assert.False(input.AddGoalEvent(true, input.GoalPlayers[7], 0).Result);
            Assert.Equal((1, 1), (input.GoalsAhead, input.GoalsAgainst));

            input.LoadCardPlayers(false);
            input.AddCardEvent(false, input.CardPlayers.Single(p => p.Name == "Bram"), 1);
            Assert.Equal("Yellow card Bram", input.MatchEvents[0].Description);
            foreach (var command in new[] { input.PenaltyCornerAheadCommand, input.PenaltyCornerAgainstCommand, input.PenaltyAheadCommand, input.PenaltyAgainstCommand,
                                            input.CornerAheadCommand, input.CornerAgainstCommand, input.FoulAheadCommand, input.FoulAgainstCommand })
                command.Execute(null);

            var tactics = play.PlayMatchTacticsViewModel.MatchLineUpWidgetViewModel;
            tactics.SwapPlayers(true, false, 0, 1);   // Femke comes on for Bram
            Assert.Equal(MatchEventType.SubstitudePlayer, input.MatchEvents[0].Type);
            Assert.Equal("Substitution: Femke on for Bram", input.MatchEvents[0].Description);

            var goalAgainst = input.MatchEvents.Single(e => e.Type == MatchEventType.GoalAgainst);
            RecordingUserDialogs.Answers.Enqueue(true);
            input.DeleteEventCommand.Execute(goalAgainst);
            Assert.DoesNotContain(goalAgainst, input.MatchEvents);
            Assert.Equal((1, 0), (input.GoalsAhead, input.GoalsAgainst));

            AppFixture.WaitFor(() => input.HalfCanBeEnded);
            input.EndHalf();
            Assert.Equal(MatchStatus.HalfTime, input.Status);
            Assert.False(input.TimerIsRunning);
            ClockButton(input);
            Assert.Equal(MatchStatus.SecondHalf, input.Status);
            AppFixture.WaitFor(() => input.HalfCanBeEnded);
            input.EndHalf();
            Assert.Equal(MatchStatus.Finished, input.Status);
            AppFixture.WaitFor(() => _app.Closed(play));
            CloseScreen(play);

            Assert.Equal(MatchStatus.Finished, Stored(match).MatchStatus);
            var stored = DatabaseHelper.Instance.Connection.Table<MatchEvent>().Where(e => e.MatchId == match.Id).ToList();
            Assert.Equal(input.MatchEvents.Select(e => e.Type).OrderBy(t => t), stored.Select(e => e.Type).OrderBy(t => t));
            Assert.Equal(new[] { MatchEventType.HalfTime, MatchEventType.SecondHalfStarted, MatchEventType.MatchEnded }, events().Skip(events().Length - 3));

            var action = OpenMatch(match);
            Assert.Equal("(1 - 0) Win", action.MatchDescription);
            Assert.Equal(new[] { false, false, false, true }, new[] { action.MatchFaseOneEnabled, action.MatchFaseTwoEnabled, action.MatchFaseThreeEnabled, action.MatchFaseFourEnabled });
        }

        [Fact]
        public void NotesAreStoredWithTheMatchMinuteNewestFirstAndDeletedOnConfirm()
        {
            var match = Seed(duration: 1800, playerListCompleted: true, preparationCompleted: true);
            var play = OpenPlayMatch(match);
            var notes = play.PlayMatchNotesViewModel;
            Assert.True(notes.NoNotes);

            ClockButton(play.PlayMatchInputViewModel);
            notes.AddNote("Press higher");
            notes.AddNote("Watch their number 9");
            CloseScreen(play);
            Assert.False(notes.NoNotes);
            Assert.Equal(new[] { "Watch their number 9", "Press higher" }, notes.Notes.Select(n => n.Text));
            Assert.All(notes.Notes, n => Assert.Equal(1, n.Minute));
            Assert.Equal(2, DatabaseHelper.Instance.Connection.Table<Note>().Count(n => n.MatchId == match.Id && n.Minute == 1));

            var first = notes.Notes.Last();
            notes.DeleteCommand.Execute(first);
            Assert.Equal(2, notes.Notes.Count);
            RecordingUserDialogs.Answers.Enqueue(true);
            notes.DeleteCommand.Execute(first);
            Assert.Equal(2, RecordingUserDialogs.Shown.OfType<ConfirmConfig>().Count());
            Assert.Equal(new[] { "Watch their number 9" }, notes.Notes.Select(n => n.Text));
            Assert.Equal(new[] { "Watch their number 9" }, DatabaseHelper.Instance.Connection.Table<Note>().Where(n => n.MatchId == match.Id).Select(n => n.Text));
        }

        [Fact]
        public void ReopeningAMatchKeepsTheStatusesAndListsPlayersWhoJoinedSince()
        {
            var match = Seed(players: 12);
            OpenMatch(match);
            SetStatus(match, "Anna", MatchPlayerStatus.Injured);
            var db = DatabaseHelper.Instance.Connection;
            db.Insert(new Player { Name = "Mila", Number = 13, IsStriker = true });
            var kim = db.Table<Player>().Single(p => p.Name == "Kim");
            kim.IsDeleted = true;
            db.Update(kim);

            OpenMatch(match).StepOneCommand.Execute();
            var list = _app.Last<MatchPlayerListViewModel>();
            Assert.Equal(Squad.Select(s => s.Item1).Where(n => n != "Kim"), list.Players.Select(p => p.Player.Name));
            Assert.Equal(MatchPlayerStatus.Injured, list.Players.Single(p => p.Player.Name == "Anna").MatchPlayerStatus);
            Assert.Equal(MatchPlayerStatus.Base, list.Players.Single(p => p.Player.Name == "Mila").MatchPlayerStatus);
            Assert.Equal(13, db.Table<MatchPlayer>().Count(x => x.MatchId == match.Id));
        }

        [Fact]
        public void LineUpTakesThePresentPlayersByRoleAndNeedsAFullTeam()
        {
            var match = Seed(playerListCompleted: true);
            var action = OpenMatch(match);
            SetStatus(match, "Anna", MatchPlayerStatus.Sub);
            SetStatus(match, "Bram", MatchPlayerStatus.NotPresent);
            SetStatus(match, "Chris", MatchPlayerStatus.Injured);
            var lineUp = Prepare(action).MatchLineUpWidgetViewModel;
            Assert.True(lineUp.EnoughPlayers);
            // the substitute goalie keeps goal; a fourth defender comes from the other starters
            Assert.Equal(new[] { "Anna", "Daan", "Eva", "Femke", "Gijs", "Hanna", "Ilse", "Joost", "Kim", "Lars", "Mila" }, Names(lineUp.LinedUp));
            Assert.Empty(lineUp.Substitutes);

            SetStatus(match, "Daan", MatchPlayerStatus.NotPresent);
            lineUp = Prepare(action).MatchLineUpWidgetViewModel;
            Assert.False(lineUp.EnoughPlayers);
            Assert.Null(lineUp.LinedUp);
        }

        [Fact]
        public void ASavedLineUpIsKeptAndAnAbsentPlayersPlaceGoesToTheFirstSubstitute()
        {
            var match = Seed(playerListCompleted: true);
            var action = OpenMatch(match);
            Prepare(action).MarkPreparationComplete();
            SetStatus(match, "Chris", MatchPlayerStatus.Injured);

            var lineUp = Prepare(action).MatchLineUpWidgetViewModel;
            var expected = new[] { "Anna", "Bram", "Femke", "Daan", "Eva", "Gijs", "Hanna", "Ilse", "Kim", "Lars", "Mila" };
            Assert.Equal(expected, Names(lineUp.LinedUp));
            Assert.Equal(new[] { "Joost" }, Names(lineUp.Substitutes));
            Assert.Equal(expected, Names(Mvx.Resolve<IMatchPlayService>().GetLinedUpPlayers(match)));
        }

        [Fact]
        public void KickOffInASplitMidfieldListsEveryLinedUpPlayer()
        {
            var match = Seed(playerListCompleted: true, preparationCompleted: true, formationId: 10);
            var play = OpenPlayMatch(match);
            Assert.Equal("3-2-3-2", play.PlayMatchTacticsViewModel.MatchLineUpWidgetViewModel.SelectedFormation.Name);
            ClockButton(play.PlayMatchInputViewModel);
            CloseScreen(play);
            Assert.Equal("Match started in formation 3-2-3-2. Goalkeeper: Anna. Defence: Bram, Chris, Daan. Midfield: Gijs, Hanna, Ilse, Joost, Eva. Attack: Kim, Lars.",
                play.PlayMatchInputViewModel.MatchEvents.Single(e => e.Type == MatchEventType.MatchStarted).Description);
        }

        [Fact]
        public void TacticsChangesAreLoggedOnlyOnceTheMatchIsUnderway()
        {
            var match = Seed(playerListCompleted: true, preparationCompleted: true);
            var play = OpenPlayMatch(match);
            var input = play.PlayMatchInputViewModel;
            var tactics = play.PlayMatchTacticsViewModel.MatchLineUpWidgetViewModel;
            Action<string> chooseFormation = name =>
            {
                tactics.FormationCommand.Execute(null);
                var select = _app.Last<MatchSelectFormationViewModel>();
                select.ItemCommand.Execute(select.Formations.Single(f => f.Name == name));
            };

            tactics.SwapPlayers(true, false, 0, 1);
            chooseFormation("4-4-2 A");
            Assert.Equal("Femke", tactics.LinedUp[1].Name);
            Assert.Empty(input.MatchEvents);

            ClockButton(input);
            chooseFormation("3-4-3");
            CloseScreen(play);
            var change = input.MatchEvents[0];
            Assert.Equal(MatchEventType.SwitchFormation, change.Type);
            Assert.Equal("3-4-3", change.PayLoad);
            Assert.Equal((7, 2), (change.SecondaryEventId, change.ThirdEventId));
        }

        [Fact]
        public void DeletingAnEventAsksFirstAndKeepsItWhenCancelled()
        {
            var match = Seed(playerListCompleted: true, preparationCompleted: true);
            var play = OpenPlayMatch(match);
            var input = play.PlayMatchInputViewModel;
            ClockButton(input);
            input.LoadGoalPlayers(false);
            Assert.False(input.AddGoalEvent(false, input.GoalPlayers[0], 0).Result);
            var goal = input.MatchEvents[0];

            input.DeleteEventCommand.Execute(goal);
            Assert.Contains(goal, input.MatchEvents);
            Assert.Equal(1, input.GoalsAhead);

            var dialogs = RecordingUserDialogs.Shown.Count;
            var start = input.MatchEvents.Single(e => e.Type == MatchEventType.FirstHalfStarted);
            RecordingUserDialogs.Answers.Enqueue(true);
            input.DeleteEventCommand.Execute(start);
            CloseScreen(play);
            Assert.Contains(start, input.MatchEvents);
            Assert.Equal(dialogs, RecordingUserDialogs.Shown.Count);
        }
    }
}
