/*
 * Exercises a match's four steps end to end against seeded data. Seed empties the database, stores
 * a team, up to thirteen players from Squad, an opponent and one planned match, then starts the
 * app. OpenMatch shows the match's screen, whose step commands open the attendance list, the
 * preparation, the live match screen and the played-match view. Helpers stand in for the layouts:
 * Execute and Pick run commands on the main thread, Drag sends touch events to the line-up icons,
 * and ClockButton taps the input tab's clock. Results are checked on the view models and again on
 * rows read back from the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using Acr.UserDialogs;
using Android.App;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Binding.Droid.Views;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.MatchPlayService;
using VelmeRex.Core.ViewModels.Matches.PlayedMatch;
using VelmeRex.Core.ViewModels.Matches.PlayMatch;
using VelmeRex.Core.ViewModels.Matches.PlayMatch.Match;
using VelmeRex.Android.Views.Matches.PlayMatch;
using Xunit;
using Droid = VelmeRex.Android;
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
            // The database is emptied before inserting, so each test sees only its own team,
            // players and match. The returned match relies on Insert having set its Id, which
            // OpenMatch, SetStatus and Stored use.
            AppFixture.EmptyDatabase();
            var db = DatabaseHelper.Instance.Connection;
            TestData.Team(city: "Utrecht", country: "NL");
            // Numbers run from 1 in Squad order. With players: 12, Take drops Mila and numbers 1
            // to 12 are used, which lets the reopening test add her later as number 13.
            var number = 1;
            foreach (var (name, goalie, defender, midfielder, striker) in Squad.Take(players))
                db.Insert(new Player { Name = name, Number = number++, IsGoalie = goalie, IsDefender = defender, IsMidfielder = midfielder, IsStriker = striker });
            var opponent = TestData.Opponent("Tigers", "H1", "Zeist", "NL");
            // The match is a planned home game a day ahead. Duration defaults to 600; the
            // live-input test passes 2 so that HalfCanBeEnded comes quickly, and the notes test
            // passes 1800.
            var match = new MatchModel
            {
                Scheduled = DateTime.Now.AddDays(1), HomeMatch = true, Duration = duration, OpponentId = opponent.Id,
                MatchType = VelmeRex.Core.Models.MatchType.Competition, MatchStatus = MatchStatus.Planned,
                PlayerListCompleted = playerListCompleted, PreparationCompleted = preparationCompleted, FormationId = formationId,
            };
            db.Insert(match);
            // The app starts only after every row is in, so the launch sees the seeded team.
            _app.Start();
            return match;
        }

        /// <summary>
        /// Shows the match's screen by id and returns its view model. After Back, a second call
        /// yields a freshly loaded screen that reads the current database state.
        /// </summary>
        private MatchActionViewModel OpenMatch(MatchModel match) => _app.Show<MatchActionViewModel>(match.Id);

        /// <summary>
        /// Changes an attendance row directly in the database, bypassing the list screen. Single
        /// throws unless the match's MatchPlayer row exists; opening the match creates those rows
        /// (the first test counts 13), so every caller opens the match first.
        /// </summary>
        private static void SetStatus(MatchModel match, string name, MatchPlayerStatus status)
        {
            var db = DatabaseHelper.Instance.Connection;
            var player = db.Table<Player>().Single(p => p.Name == name);
            var row = db.Table<MatchPlayer>().Single(x => x.MatchId == match.Id && x.PlayerId == player.Id);
            row.MatchPlayerStatus = status;
            db.Update(row);
        }

        /// <summary>Step two opened from the match's screen (its screen loads the line-up widget).</summary>
        private MatchPreparationViewModel Prepare(MatchActionViewModel action)
        {
            // Step two only opens once it is enabled, so callers seed PlayerListCompleted as true
            // or tap Done on step one first.
            Execute(action.StepTwoCommand);
            return _app.Last<MatchPreparationViewModel>();
        }

        /// <summary>What a binding does on a tap: the command runs on the main thread.</summary>
        private static void Execute(ICommand command, object parameter = null) => AppFixture.OnMainThread(() => command.Execute(parameter));

        /// <summary>A tap on an item of a list whose ItemClick the screen sets in code.</summary>
        private static void Pick(Activity screen, int listId, object item)
            => AppFixture.OnMainThread(() => screen.FindViewById<MvxListView>(listId).ItemClick.Execute(item));

        /// <summary>
        /// A drag on the line-up widget of the screen: a finger down on the icon tagged "from" ("l1" the
        /// second on the pitch, "s0" the first on the bench), moved until it lies over the top middle of
        /// the icon tagged "to" (its parent is at the screen's origin here), then up.
        /// </summary>
        private static void Drag(Activity screen, string from, string to)
        {
            // Each icon is a child of substituteBackground tagged "l" or "s" plus an index. Icon
            // throws unless exactly one child carries the tag.
            var icons = screen.FindViewById<FrameLayout>(Droid.Resource.Id.substituteBackground);
            View Icon(string tag) => Enumerable.Range(0, icons.ChildCount).Select(icons.GetChildAt).Single(v => v.Tag as string == tag);
            // Only the target icon's layout params are read: its margins give its position, since
            // the parent sits at the screen origin.
            var (icon, slot) = (Icon(from), (FrameLayout.LayoutParams)Icon(to).LayoutParameters);
            // The move goes to the target's top middle. For example, LeftMargin 100, Width 60 and
            // TopMargin 40 give RawX 130 and RawY 40. Every event must be consumed, which
            // DispatchTouchEvent reports by returning true.
            foreach (var e in new[] { new MotionEvent { Action = MotionEventActions.Down },
                new MotionEvent { Action = MotionEventActions.Move, RawX = slot.LeftMargin + slot.Width / 2, RawY = slot.TopMargin },
                new MotionEvent { Action = MotionEventActions.Up } })
                Assert.True(icon.DispatchTouchEvent(e));
            // Pending main-thread work from the drop runs here, before the caller asserts on the
            // line-up.
            ActivityHost.RunUntilIdle();
        }

        /// <summary>
        /// Reads the row again from the database, so assertions see what the screens saved rather
        /// than the object Seed inserted.
        /// </summary>
        private static MatchModel Stored(MatchModel match) => DatabaseHelper.Instance.Connection.Get<MatchModel>(match.Id);

        /// <summary>
        /// Names keep the order of the given players, so line-up assertions also check positions.
        /// </summary>
        private static List<string> Names(IEnumerable<Player> players) => players.Select(p => p.Name).ToList();

        [Fact]
        public void MatchStepsOpenInOrderAsEachStepIsCompleted()
        {
            var match = Seed();
            var action = OpenMatch(match);

            Assert.Equal(13, DatabaseHelper.Instance.Connection.Table<MatchPlayer>().Count(x => x.MatchId == match.Id));
            // On a fresh planned match only step one is enabled.
            Assert.Equal(new[] { true, false, false, false }, new[] { action.MatchFaseOneEnabled, action.MatchFaseTwoEnabled, action.MatchFaseThreeEnabled, action.MatchFaseFourEnabled });

            // Step two is not enabled yet, so its command shows nothing and the match screen
            // remains the only shown view model.
            Execute(action.StepTwoCommand);
            Assert.Single(_app.Shown);

            Execute(action.StepOneCommand);
            var list = _app.Last<MatchPlayerListViewModel>();
            Assert.Equal(match.Id, list.Match.Id);
            // Done closes the list and marks step one complete. That enables step two but not yet
            // step three.
            AppFixture.Tap(Droid.Resource.Id.doneButton);
            Assert.True(_app.Closed(list));
            Assert.True(action.MatchFaseOneCompleted);
            Assert.True(action.MatchFaseTwoEnabled);
            Assert.False(action.MatchFaseThreeEnabled);

            var preparation = Prepare(action);
            Assert.Equal(match.Id, preparation.Match.Id);
            AppFixture.Tap(Droid.Resource.Id.doneButton);
            Assert.True(_app.Closed(preparation));
            Assert.True(action.MatchFaseTwoCompleted);
            Assert.True(action.MatchFaseThreeEnabled);

            Execute(action.StepThreeCommand);
            var play = _app.Last<PlayMatchViewModel>();
            Assert.Equal(match.Id, play.Match.Id);
            Assert.Equal(match.Id, play.PlayMatchInputViewModel.Match.Id);

            // The match is finished by writing its status to the database. Pressing back on the
            // input tab then closes the match screen, and the match screen must pick up the new
            // status: it enables step four and describes the goalless result.
            var played = Stored(match);
            played.MatchStatus = MatchStatus.Finished;
            DatabaseHelper.Instance.Connection.Update(played);
            InputScreen.OnBackPressed();   // back on the match's tab, before kick-off: it closes at once
            ActivityHost.RunUntilIdle();
            Assert.True(_app.Closed(play));
            Assert.True(action.MatchFaseFourEnabled);
            Assert.Equal("(0 - 0) Draw", action.MatchDescription);
            Execute(action.StepFourCommand);
            // Step four is checked through the last navigation request: it asks for
            // PlayedMatchViewModel, with the match id passed as the string parameter "id".
            Assert.Equal(typeof(PlayedMatchViewModel), _app.LastRequest.ViewModelType);
            Assert.Equal(string.Empty + match.Id, _app.LastRequest.ParameterValues["id"]);
        }

        [Fact]
        public void AttendanceStoresEachPlayersStatusAndDoneCompletesTheList()
        {
            var match = Seed();
            Execute(OpenMatch(match).StepOneCommand);
            var list = _app.Last<MatchPlayerListViewModel>();
            var listScreen = ActivityHost.Top;
            Assert.False(list.NoPlayers);
            // All thirteen players are listed in Squad order, each starting as "Starting lineup".
            Assert.Equal(Squad.Select(s => s.Item1), list.Players.Select(p => p.Player.Name));
            Assert.All(list.Players, p => Assert.Equal("Starting lineup", p.StatusAsText));

            // Each entry holds a player, the option to tap and the status it must store.
            var choices = new[] { ("Bram", "Not present", MatchPlayerStatus.NotPresent), ("Chris", "Injured", MatchPlayerStatus.Injured), ("Daan", "Substitute", MatchPlayerStatus.Sub) };
            foreach (var (name, option, status) in choices)
            {
                // The row's ItemCommand opens the status screen. Picking an option closes it and
                // updates both the list row and the MatchPlayer row in the database.
                Execute(list.ItemCommand, list.Players.Single(p => p.Player.Name == name));
                var statusScreen = _app.Last<MatchPlayerStatusViewModel>();
                Assert.Equal(new[] { "Starting lineup", "Not present", "Injured", "Substitute" }, statusScreen.Options.Select(o => o.Name));
                Execute(statusScreen.ItemCommand, statusScreen.Options.Single(o => o.Name == option));
                Assert.True(_app.Closed(statusScreen));
                var row = list.Players.Single(p => p.Player.Name == name);
                Assert.Equal(status, row.MatchPlayerStatus);
                Assert.Equal(option, row.StatusAsText);
                Assert.Equal(status, DatabaseHelper.Instance.Connection.Get<MatchPlayer>(row.Id).MatchPlayerStatus);
            }

            // Status changes alone leave PlayerListCompleted false; only Done sets it.
            Assert.False(Stored(match).PlayerListCompleted);
            AppFixture.Tap(Droid.Resource.Id.doneButton, listScreen);
            Assert.True(Stored(match).PlayerListCompleted);
            Assert.True(_app.Closed(list));
        }

        [Fact]
        public void PreparationPlacesThePlayersInTheFormationAndTheChosenLineUpIsPlayed()
        {
            // Seeding the list as completed enables step two without going through attendance.
            var match = Seed(playerListCompleted: true);
            var action = OpenMatch(match);
            var preparation = Prepare(action);
            var preparationScreen = ActivityHost.Top;
            var lineUp = preparation.MatchLineUpWidgetViewModel;

            Assert.True(lineUp.EnoughPlayers);
            Assert.Equal("4-3-3 A", lineUp.SelectedFormation.Name);
            // 4-3-3 A takes the goalie, four defenders and three each of midfielders and strikers
            // in Squad order. With five defenders and four midfielders available, the last of
            // each, Femke and Joost, go to the bench.
            Assert.Equal(new[] { "Anna", "Bram", "Chris", "Daan", "Eva", "Gijs", "Hanna", "Ilse", "Kim", "Lars", "Mila" }, Names(lineUp.LinedUp));
            Assert.Equal(new[] { "Femke", "Joost" }, Names(lineUp.Substitutes));

            Execute(lineUp.FormationCommand);
            var select = _app.Last<MatchSelectFormationViewModel>();
            // Eleven formations are offered. Picking one closes the picker, and the same instance
            // becomes the line-up's selected formation.
            Assert.Equal(11, select.Formations.Count);
            var threeFourThree = select.Formations.Single(f => f.Name == "3-4-3");
            Execute(select.ItemCommand, threeFourThree);
            Assert.True(_app.Closed(select));
            Assert.Same(threeFourThree, lineUp.SelectedFormation);

            Drag(preparationScreen, "s0", "l1");   // Femke on for Bram
            Drag(preparationScreen, "l4", "l8");   // Eva and Kim change places
            // After the first drag the order runs Anna, Femke, Chris, Daan, Eva, Gijs, Hanna,
            // Ilse, Kim, Lars, Mila, with Bram taking Femke's place at the head of the bench. l4
            // is Eva and l8 is Kim, so the second drag swaps those two in place and yields chosen.
            var chosen = new[] { "Anna", "Femke", "Chris", "Daan", "Kim", "Gijs", "Hanna", "Ilse", "Eva", "Lars", "Mila" };
            Assert.Equal(chosen, Names(lineUp.LinedUp));
            Assert.Equal(new[] { "Bram", "Joost" }, Names(lineUp.Substitutes));

            AppFixture.Tap(Droid.Resource.Id.doneButton, preparationScreen);
            Assert.True(_app.Closed(preparation));
            var stored = Stored(match);
            Assert.True(stored.PreparationCompleted);
            // FormationId stores the formation's index in the Formations list. The seed's default
            // 0 gives 4-3-3 A, and index 10 gives 3-2-3-2 in the kick-off test.
            Assert.Equal(select.Formations.IndexOf(threeFourThree), stored.FormationId);

            // Step three's tactics tab must reload the saved formation, order and bench from the
            // database.
            Execute(action.StepThreeCommand);
            var tactics = _app.Last<PlayMatchViewModel>().PlayMatchTacticsViewModel.MatchLineUpWidgetViewModel;
            Assert.Equal("3-4-3", tactics.SelectedFormation.Name);
            Assert.Equal(chosen, Names(tactics.LinedUp));
            Assert.Equal(new[] { "Bram", "Joost" }, Names(tactics.Substitutes));
        }

        [Fact]
        public void AfterTheTeamSizeIsReducedTheSavedLineUpGivesWayToTheSmallerFormation()
        {
            // Done saves the default eleven, and then the team size drops to 9 directly in the
            // database.
            var action = OpenMatch(Seed(playerListCompleted: true));
            Prepare(action);
            AppFixture.Tap(Droid.Resource.Id.doneButton);   // the line-up of eleven is saved
            var team = DatabaseHelper.Instance.Connection.Table<Team>().Single();
            team.NrOfPlayers = 9;
            DatabaseHelper.Instance.Connection.Update(team);

            // The saved eleven no longer fit, so the reopened preparation lines up 9 and leaves
            // the other 4 of the 13 on the bench.
            var lineUp = Prepare(action).MatchLineUpWidgetViewModel;
            Assert.Equal(9, lineUp.LinedUp.Count);
            Assert.Equal(4, lineUp.Substitutes.Count);
        }

        [Fact]
        public void LeavingThePreparationRightAfterAFormationChangeClosesItQuietly()
        {
            var preparation = Prepare(OpenMatch(Seed(playerListCompleted: true)));
            var preparationScreen = ActivityHost.Top;
            Execute(preparation.MatchLineUpWidgetViewModel.FormationCommand);
            var select = _app.Last<MatchSelectFormationViewModel>();
            // Back on the preparation within the 500 ms the line-up waits before it is drawn again.
            AppFixture.OnMainThread(() =>
            {
                select.ItemCommand.Execute(select.Formations.Single(f => f.Name == "3-4-3"));
                preparationScreen.OnBackPressed();
            });
            Assert.True(_app.Closed(preparation));
        }

        /// <summary>The match screen opened from the match's screen; it opens its three tabs: input, tactics (line-up widget) and notes.</summary>
        private PlayMatchViewModel OpenPlayMatch(MatchModel match)
        {
            // The seeds used with this helper mark both earlier steps complete, which enables step
            // three.
            Execute(OpenMatch(match).StepThreeCommand);
            return _app.Last<PlayMatchViewModel>();
        }

        /// <summary>The match screen's input tab.</summary>
        private static PlayMatchInputView InputScreen => AppFixture.Tab<PlayMatchInputView>("child1");

        /// <summary>A tap on the input tab's clock: starts a half when the clock stands, else ends the half when it may end, else pauses or resumes.</summary>
        private static void ClockButton() => AppFixture.Tap(Droid.Resource.Id.timeBoxIcon, InputScreen);

        [Fact]
        public void LiveInputLogsAPlayedMatchAndStoresItFinished()
        {
            var match = Seed(duration: 2, playerListCompleted: true, preparationCompleted: true);
            var play = OpenPlayMatch(match);
            var input = play.PlayMatchInputViewModel;
            var screen = InputScreen;
            // MatchEvents holds the newest event at index 0, so events() reverses it into the
            // order the events happened.
            var events = new Func<MatchEventType[]>(() => input.MatchEvents.Select(e => e.Type).Reverse().ToArray());

            // The first tap on a standing clock starts the first half. It logs the match start,
            // listing every lined-up player by role, followed by the half start.
            ClockButton();
            Assert.Equal(MatchStatus.FirstHalf, input.Status);
            Assert.True(input.TimerIsRunning);
            Assert.True(input.InputControlsEnabled);
            Assert.Equal(new[] { MatchEventType.MatchStarted, MatchEventType.FirstHalfStarted }, events());
            Assert.Equal("Match started in formation 4-3-3 A. Goalkeeper: Anna. Defence: Bram, Chris, Daan, Eva. Midfield: Gijs, Hanna, Ilse. Attack: Kim, Lars, Mila.",
                input.MatchEvents.Single(e => e.Type == MatchEventType.MatchStarted).Description);

            // Pause, wait 300 ms, then resume. The end of the half must move back by at least the
            // paused time, to end + 300 ms or later.
            ClockButton();
            Assert.True(input.TimeIsPaused);
            var end = input.EndOfHalf;
            Thread.Sleep(300);
            ClockButton();
            Assert.False(input.TimeIsPaused);
            Assert.True(input.EndOfHalf >= end.AddMilliseconds(300));

            // the goal tile that lists our players, then the field goal
            AppFixture.Tap(Droid.Resource.Id.goalOpponentClicked, screen);
            AppFixture.Tap(Droid.Resource.Id.goalClicked, screen);
            // The player list starts with an "Unknown" entry, followed by all thirteen squad
            // players.
            Assert.Equal(new[] { "Unknown" }.Concat(Squad.Select(s => s.Item1)), Names(input.GoalPlayers));
            // The queued true answers the dialog shown once the scorer is picked, after which the
            // assist list is picked from. The goal is then at index 0 and the assist entry at
            // index 1.
            RecordingUserDialogs.Answers.Enqueue(true);
            Pick(screen, Droid.Resource.Id.goalPlayersList, input.GoalPlayers.Single(p => p.Name == "Kim"));
            Pick(screen, Droid.Resource.Id.assistPlayersList, input.GoalPlayers.Single(p => p.Name == "Lars"));
            Assert.Equal(MatchEventType.GoalAhead, input.MatchEvents[0].Type);
            Assert.Equal("Assist by Lars", input.MatchEvents[1].Description);

            // the goal tile that lists the opponent's numbers: no assist is asked for
            AppFixture.Tap(Droid.Resource.Id.goalOwnClicked, screen);
            AppFixture.Tap(Droid.Resource.Id.goalClicked, screen);
            var dialogs = RecordingUserDialogs.Shown.Count;
            // Picking from the opponent's list shows no dialog, so the dialog count stays the same
            // and the score becomes 1–1.
            Pick(screen, Droid.Resource.Id.goalPlayersList, input.GoalPlayers[7]);
            Assert.Equal(dialogs, RecordingUserDialogs.Shown.Count);
            Assert.Equal((1, 1), (input.GoalsAhead, input.GoalsAgainst));

            // The card tile and the second-yellow button open the card list. The logged
            // description for Bram is "Yellow card".
            AppFixture.Tap(Droid.Resource.Id.cardOpponentClicked, screen);
            AppFixture.Tap(Droid.Resource.Id.secondYellowCardClicked, screen);
            Pick(screen, Droid.Resource.Id.cardPlayersList, input.CardPlayers.Single(p => p.Name == "Bram"));
            Assert.Equal("Yellow card Bram", input.MatchEvents[0].Description);
            // Each command runs once. Their events count toward the stored-events comparison at
            // the end.
            foreach (var command in new[] { input.PenaltyCornerAheadCommand, input.PenaltyCornerAgainstCommand, input.PenaltyAheadCommand, input.PenaltyAgainstCommand,
                                            input.CornerAheadCommand, input.CornerAgainstCommand, input.FoulAheadCommand, input.FoulAgainstCommand })
                Execute(command);

            var tactics = play.PlayMatchTacticsViewModel.MatchLineUpWidgetViewModel;
            // The match is underway, so this swap is logged as a substitution at the top of the
            // events.
            tactics.SwapPlayers(true, false, 0, 1);   // Femke comes on for Bram
            Assert.Equal(MatchEventType.SubstitudePlayer, input.MatchEvents[0].Type);
            Assert.Equal("Substitution: Femke on for Bram", input.MatchEvents[0].Description);

            var goalAgainst = input.MatchEvents.Single(e => e.Type == MatchEventType.GoalAgainst);
            // The queued true confirms the deletion. The event leaves the list and the goals are
            // recounted to 1–0.
            RecordingUserDialogs.Answers.Enqueue(true);
            Execute(input.DeleteEventCommand, goalAgainst);
            Assert.DoesNotContain(goalAgainst, input.MatchEvents);
            Assert.Equal((1, 0), (input.GoalsAhead, input.GoalsAgainst));

            // With a duration of 2, HalfCanBeEnded turns true shortly. The next tap then ends the
            // half, the one after starts the second half, and the last one after the wait finishes
            // the match and closes the screen.
            AppFixture.WaitFor(() => input.HalfCanBeEnded);
            ClockButton();
            Assert.Equal(MatchStatus.HalfTime, input.Status);
            Assert.False(input.TimerIsRunning);
            ClockButton();
            Assert.Equal(MatchStatus.SecondHalf, input.Status);
            AppFixture.WaitFor(() => input.HalfCanBeEnded);
            ClockButton();
            Assert.Equal(MatchStatus.Finished, input.Status);
            Assert.True(_app.Closed(play));

            Assert.Equal(MatchStatus.Finished, Stored(match).MatchStatus);
            var stored = DatabaseHelper.Instance.Connection.Table<MatchEvent>().Where(e => e.MatchId == match.Id).ToList();
            // Both sides are sorted by type, so the stored events must match the shown ones as a
            // set of types, duplicates included, whatever their stored order.
            Assert.Equal(input.MatchEvents.Select(e => e.Type).OrderBy(t => t), stored.Select(e => e.Type).OrderBy(t => t));
            Assert.Equal(new[] { MatchEventType.HalfTime, MatchEventType.SecondHalfStarted, MatchEventType.MatchEnded }, events().Skip(events().Length - 3));

            // Closing the match screen returns to the match's screen. For a finished match only
            // step four is enabled, and the description shows a 1–0 win.
            var action = Assert.IsType<MatchActionViewModel>(_app.Top);
            Assert.Equal("(1 - 0) Win", action.MatchDescription);
            Assert.Equal(new[] { false, false, false, true }, new[] { action.MatchFaseOneEnabled, action.MatchFaseTwoEnabled, action.MatchFaseThreeEnabled, action.MatchFaseFourEnabled });
        }

        [Fact]
        public void NotesAreStoredWithTheMatchMinuteNewestFirstAndDeletedOnConfirm()
        {
            var match = Seed(duration: 1800, playerListCompleted: true, preparationCompleted: true);
            var notes = OpenPlayMatch(match).PlayMatchNotesViewModel;
            var notesScreen = AppFixture.Tab<PlayMatchNotesView>("child3");
            var newNote = notesScreen.FindViewById<EditText>(Droid.Resource.Id.newNoteText);
            Assert.True(notes.NoNotes);

            // The clock must be running for notes to carry a match minute. Notes taken in the
            // first minute carry minute 1.
            ClockButton();
            // The second text has a trailing space, which is expected to be trimmed. The input box
            // must be empty after each add.
            foreach (var text in new[] { "Press higher", "Watch their number 9 " })
            {
                newNote.Text = text;
                AppFixture.Tap(Droid.Resource.Id.addNoteButton, notesScreen);
            }
            Assert.Equal(string.Empty, newNote.Text);
            Assert.False(notes.NoNotes);
            // Notes are listed newest first.
            Assert.Equal(new[] { "Watch their number 9", "Press higher" }, notes.Notes.Select(n => n.Text));
            Assert.All(notes.Notes, n => Assert.Equal(1, n.Minute));
            Assert.Equal(2, DatabaseHelper.Instance.Connection.Table<Note>().Count(n => n.MatchId == match.Id && n.Minute == 1));

            // Notes.Last() is the oldest note, "Press higher". With no answer queued the first
            // delete is not confirmed and the note stays. The second delete is confirmed, and the
            // note leaves both the list and the database.
            var first = notes.Notes.Last();
            Execute(notes.DeleteCommand, first);
            Assert.Equal(2, notes.Notes.Count);
            RecordingUserDialogs.Answers.Enqueue(true);
            Execute(notes.DeleteCommand, first);
            Assert.Equal(2, RecordingUserDialogs.Shown.OfType<ConfirmConfig>().Count());
            Assert.Equal(new[] { "Watch their number 9" }, notes.Notes.Select(n => n.Text));
            Assert.Equal(new[] { "Watch their number 9" }, DatabaseHelper.Instance.Connection.Table<Note>().Where(n => n.MatchId == match.Id).Select(n => n.Text));
        }

        [Fact]
        public void ReopeningAMatchKeepsTheStatusesAndListsPlayersWhoJoinedSince()
        {
            // Twelve players are seeded, so Mila starts outside the team. Opening the match
            // creates twelve attendance rows, Kim's among them.
            var match = Seed(players: 12);
            OpenMatch(match);
            SetStatus(match, "Anna", MatchPlayerStatus.Injured);
            var db = DatabaseHelper.Instance.Connection;
            db.Insert(new Player { Name = "Mila", Number = 13, IsStriker = true });
            var kim = db.Table<Player>().Single(p => p.Name == "Kim");
            kim.IsDeleted = true;
            db.Update(kim);

            // Back leaves the match's screen, so the next OpenMatch reloads it. The reload must
            // skip the deleted Kim, keep Anna's Injured status and add a Base row for Mila. That
            // makes 12 + 1 = 13 rows, with Kim's row still in the table.
            AppFixture.Back();
            Execute(OpenMatch(match).StepOneCommand);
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
            // Bram and Chris are absent, leaving 13 − 2 = 11 players, exactly the team size. All
            // of them are lined up, including Anna as a substitute, and the bench stays empty.
            SetStatus(match, "Anna", MatchPlayerStatus.Sub);
            SetStatus(match, "Bram", MatchPlayerStatus.NotPresent);
            SetStatus(match, "Chris", MatchPlayerStatus.Injured);
            var lineUp = Prepare(action).MatchLineUpWidgetViewModel;
            Assert.True(lineUp.EnoughPlayers);
            // the substitute goalie keeps goal; a fourth defender comes from the other starters
            Assert.Equal(new[] { "Anna", "Daan", "Eva", "Femke", "Gijs", "Hanna", "Ilse", "Joost", "Kim", "Lars", "Mila" }, Names(lineUp.LinedUp));
            Assert.Empty(lineUp.Substitutes);

            // With Daan also absent only 10 players remain, fewer than 11, so EnoughPlayers is
            // false and no line-up is built.
            SetStatus(match, "Daan", MatchPlayerStatus.NotPresent);
            AppFixture.Back();
            lineUp = Prepare(action).MatchLineUpWidgetViewModel;
            Assert.False(lineUp.EnoughPlayers);
            Assert.Null(lineUp.LinedUp);
        }

        [Fact]
        public void ASavedLineUpIsKeptAndAnAbsentPlayersPlaceGoesToTheFirstSubstitute()
        {
            var match = Seed(playerListCompleted: true);
            var action = OpenMatch(match);
            Prepare(action);
            // Done saves the default line-up before Chris is marked injured.
            AppFixture.Tap(Droid.Resource.Id.doneButton);
            SetStatus(match, "Chris", MatchPlayerStatus.Injured);

            var lineUp = Prepare(action).MatchLineUpWidgetViewModel;
            // Chris's place, index 2, goes to Femke, the first substitute, and the others keep
            // their saved places. The match play service must return the same order.
            var expected = new[] { "Anna", "Bram", "Femke", "Daan", "Eva", "Gijs", "Hanna", "Ilse", "Kim", "Lars", "Mila" };
            Assert.Equal(expected, Names(lineUp.LinedUp));
            Assert.Equal(new[] { "Joost" }, Names(lineUp.Substitutes));
            Assert.Equal(expected, Names(Mvx.Resolve<IMatchPlayService>().GetLinedUpPlayers(match)));
        }

        [Fact]
        public void KickOffInASplitMidfieldListsEveryLinedUpPlayer()
        {
            // Formation index 10 is 3-2-3-2: three defenders, five midfield places and two
            // strikers. Eva, a defender by role, and Joost fill midfield places and Mila stays on
            // the bench. The start text lists all 1 + 3 + 5 + 2 = 11 lined-up players.
            var match = Seed(playerListCompleted: true, preparationCompleted: true, formationId: 10);
            var play = OpenPlayMatch(match);
            Assert.Equal("3-2-3-2", play.PlayMatchTacticsViewModel.MatchLineUpWidgetViewModel.SelectedFormation.Name);
            ClockButton();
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
                Execute(tactics.FormationCommand);
                var select = _app.Last<MatchSelectFormationViewModel>();
                Execute(select.ItemCommand, select.Formations.Single(f => f.Name == name));
            };

            // Before kick-off neither the swap nor the formation change is logged. Femke keeps
            // index 1 when the formation changes.
            tactics.SwapPlayers(true, false, 0, 1);
            chooseFormation("4-4-2 A");
            Assert.Equal("Femke", tactics.LinedUp[1].Name);
            Assert.Empty(input.MatchEvents);

            // Once the clock has started, a formation change is logged. Because MatchEvents is
            // newest first, index 0 is that change rather than the start events.
            ClockButton();
            chooseFormation("3-4-3");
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
            var screen = InputScreen;
            ClockButton();
            AppFixture.Tap(Droid.Resource.Id.goalOpponentClicked, screen);
            AppFixture.Tap(Droid.Resource.Id.goalClicked, screen);
            Pick(screen, Droid.Resource.Id.goalPlayersList, input.GoalPlayers[0]);   // no assist
            var goal = input.MatchEvents[0];
            Assert.Equal(MatchEventType.GoalAhead, goal.Type);

            // No answer is queued, so the deletion is not confirmed: the goal stays and the score
            // is unchanged.
            Execute(input.DeleteEventCommand, goal);
            Assert.Contains(goal, input.MatchEvents);
            Assert.Equal(1, input.GoalsAhead);

            // Deleting the half-start event shows no dialog at all, even with a true answer
            // queued, and the event stays in the list.
            var dialogs = RecordingUserDialogs.Shown.Count;
            var start = input.MatchEvents.Single(e => e.Type == MatchEventType.FirstHalfStarted);
            RecordingUserDialogs.Answers.Enqueue(true);
            Execute(input.DeleteEventCommand, start);
            Assert.Contains(start, input.MatchEvents);
            Assert.Equal(dialogs, RecordingUserDialogs.Shown.Count);
        }
    }
}
