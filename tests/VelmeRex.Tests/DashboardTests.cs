/*
 * Runs the main screen's dashboard tab on seeded databases. It checks the next-match,
 * previous-match, top-scorers and feedback widgets' texts, scores and counts, and the screens
 * their buttons open. Each test empties the database, seeds rows with TestData and then restarts
 * the app, so the dashboard loads its widgets from those rows. The widgets are read by fixed
 * index: 0 is the next match, 1 the previous match, 2 the feedback card and 3 the top scorers.
 * Further tests cover the empty-database texts, leaving before the next-match tile fades in, and
 * the countdown format.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Widget;
using Cirrious.MvvmCross.Droid.Fragging.Fragments;
using VelmeRex.Android.Views;
using VelmeRex.Android.Views.Fragments.Widgets;
using VelmeRex.Core;
using VelmeRex.Core.Models;
using VelmeRex.Core.ViewModels;
using VelmeRex.Core.ViewModels.Dashboard.Widgets;
using VelmeRex.Core.ViewModels.Matches;
using VelmeRex.Core.ViewModels.Matches.PlayMatch;
using Xunit;
using static VelmeRex.Tests.TestData;
using Droid = VelmeRex.Android;

namespace VelmeRex.Tests
{
    /// <summary>
    /// Shares the app fixture, so these tests run one at a time on one database.
    /// </summary>
    [Collection("App")]
    public class DashboardTests
    {
        /// <summary>
        /// The shared fixture that restarts the app and records the screens shown.
        /// </summary>
        private readonly AppFixture _app;

        /// <summary>
        /// xUnit passes in the collection's fixture.
        /// </summary>
        public DashboardTests(AppFixture app) { _app = app; }

        /// <summary>Starts the app; its dashboard tab loads the widgets when it starts and resumes.</summary>
        private DashboardViewModel StartDashboard() => Assert.IsType<MainViewModel>(_app.Start()).DashboardViewModel;

        /// <summary>Taps the button of a widget tile on the dashboard tab (the main screen on top).</summary>
        private static void Tap<TFragment>(int buttonId) where TFragment : MvxFragment
        {
            // Finds the tile by its fragment type on the first tab's fragment manager. Single
            // fails if there is none or more than one.
            var tile = AppFixture.Tab<DashboardView>("child1").SupportFragmentManager.Fragments.OfType<TFragment>().Single();
            // Clicks the tile's button directly, with no delay.
            tile.View.FindViewById<Button>(buttonId).PerformClick();
            // The click's navigation finishes only once the main thread is idle.
            ActivityHost.RunUntilIdle();
        }

        /// <summary>
        /// Seeds two finished matches and two planned ones, then checks every widget and each
        /// tile's button.
        /// </summary>
        [Fact]
        public void TheDashboardShowsTheNextAndPreviousMatchTheTopScorersAndTheFeedbackCard()
        {
            // Empties the tables first so the counts below are exact.
            AppFixture.EmptyDatabase();
            Team("Hurricanes");
            // Ann, Bo, Cas and Dex, numbered 1 to 4.
            var scorers = new[] { "Ann", "Bo", "Cas", "Dex" }.Select((name, i) => Player(name, i + 1)).ToArray();
            var opponent = Opponent("Oranje Zwart", "H4");
            // The match played 14 days ago is the later one, so it is the previous match. The
            // match from 21 days ago is older.
            var playedLast = Match(opponent, true, MatchType.Competition, MatchStatus.Finished, DateTime.Now.AddDays(-14));
            var playedFirst = Match(opponent, false, MatchType.Friendly, MatchStatus.Finished, DateTime.Now.AddDays(-21));
            // Ann scores the only goal of the older match.
            Event(playedFirst, MatchEventType.GoalAhead, 3, scorers[0]);
            Event(playedFirst, MatchEventType.MatchEnded, 70);
            // Scorer i gets i + 1 goals, so Bo has 2, Cas 3 and Dex 4: 9 goals in the later match.
            for (var i = 1; i < scorers.Length; i++)
                for (var goal = 0; goal <= i; goal++)
                    Event(playedLast, MatchEventType.GoalAhead, 10 * i + goal, scorers[i]);
            // One goal against brings the previous match's result to "9 - 1".
            Event(playedLast, MatchEventType.GoalAgainst, 50, Unknown);
            Event(playedLast, MatchEventType.MatchEnded, 70);
            // A planned match 20 days ahead that is not the next match, because the one below is
            // sooner.
            Match(opponent, true, MatchType.Competition, MatchStatus.Planned, DateTime.Now.AddDays(20));
            // The extra 30 seconds keep the countdown within 5:00:00 to 5:00:39 while the test
            // runs, which is the range the pattern below accepts.
            var next = Match(opponent, false, MatchType.Friendly, MatchStatus.Planned, DateTime.Now.AddHours(5).AddSeconds(30));

            var dashboard = StartDashboard();
            Assert.Equal("Home", dashboard.Title);
            var nextMatch = Assert.IsType<NextMatchWidgetViewModel>(dashboard.Widgets[0]);
            var previousMatch = Assert.IsType<PreviousMatchWidgetViewModel>(dashboard.Widgets[1]);
            var feedback = Assert.IsType<FeedbackWidgetViewModel>(dashboard.Widgets[2]);
            var topScorers = Assert.IsType<TopScorersWidgetViewModel>(dashboard.Widgets[3]);

            Assert.True(nextMatch.IsLoaded);
            // The expected strings here and for the previous match show that the home flag decides
            // which name comes first.
            Assert.Equal(("Next match", "Oranje Zwart H4 - Hurricanes", "Go to match"), (nextMatch.NextMatchText, nextMatch.FormattedMatch, nextMatch.ButtonText));
            Assert.Matches(@"^Starts in 5:00:[0-3]\d$", nextMatch.NextMatchCountDown);
            // The next match's button opens the action screen for that match.
            Tap<NextMatchWidgetFragment>(Droid.Resource.Id.NextMatchWidget_Button);
            Assert.Equal(next.Id, _app.Last<MatchActionViewModel>().Match.Id);
            // Back returns to the main screen for the next tile.
            AppFixture.Back();

            Assert.True(previousMatch.IsLoaded && !previousMatch.NoMatch);
            Assert.Equal("Previous match", previousMatch.PreviousMatchText);
            // Home match: the team's score comes first, 9 to the opponent's 1.
            Assert.Equal(("Hurricanes - Oranje Zwart H4", "9 - 1"), (previousMatch.FormattedMatch, previousMatch.ResultText));
            // The previous match's button also opens the action screen, here for the played match.
            Tap<PreviousMatchWidgetFragment>(Droid.Resource.Id.PreviousMatchWidget_Button);
            Assert.Equal(playedLast.Id, _app.Last<MatchActionViewModel>().Match.Id);
            AppFixture.Back();

            Assert.Equal(("Top scorers", "Show all"), (topScorers.TitleText, topScorers.ButtonText));
            // Only three names are expected, so Ann, with one goal, is not in the list.
            Assert.Equal(new[] { "Dex 4  goals", "Cas 3  goals", "Bo 2  goals" }, topScorers.TopScorers.Select(t => t.Name + " " + t.Count));
            // The tile's button is bound to the command.
            AppFixture.OnMainThread(() => topScorers.ShowAllCommand.Execute(null));
            // Last fails unless the top scorers screen is the newest shown.
            _app.Last<TopScorersViewModel>();
            AppFixture.Back();

            Assert.Equal(("Feedback", "Give feedback"), (feedback.Title, feedback.ButtonText));
            Assert.Equal("Do you enjoy using Hockey Insights, or do you have an idea to make it better? Let us know!", feedback.ContentText);
            // The feedback tile's button opens the feedback screen.
            Tap<Droid.FeedbackWidgetFragment>(Droid.Resource.Id.FeedbackWidgetViewButton);
            _app.Last<FeedbackViewModel>();
        }

        /// <summary>
        /// An away match the team lost 1 to 3 must read "3 - 1", in the same order as "Basko H3 -
        /// Hurricanes".
        /// </summary>
        [Fact]
        public void ThePreviousAwayMatchReadsItsScoreInTheOrderOfTheNames()
        {
            AppFixture.EmptyDatabase();
            Team("Hurricanes");
            var match = Match(Opponent("Basko", "H3"), false, MatchType.Competition, MatchStatus.Finished, DateTime.Now.AddDays(-7));
            Event(match, MatchEventType.GoalAhead, 10, Player("Jan", 9));
            Event(match, MatchEventType.GoalAgainst, 20, Unknown);
            Event(match, MatchEventType.GoalAgainst, 30, Unknown);
            Event(match, MatchEventType.GoalAgainst, 40, Unknown);
            Event(match, MatchEventType.MatchEnded, 70);
            // A match played later but deleted is not the previous match.
            Event(Match(Opponent("Rood Wit", "H1"), true, MatchType.Competition, MatchStatus.Finished, DateTime.Now.AddDays(-1), deleted: true), MatchEventType.MatchEnded, 70);

            var previousMatch = (PreviousMatchWidgetViewModel)StartDashboard().Widgets[1];
            // The later match is marked deleted, so the previous match is still this one.
            Assert.Equal(match.Id, previousMatch.PreviousMatch.Id);
            // The tile shows the match's own formatted title.
            Assert.Equal((previousMatch.PreviousMatch.FormattedTitle, "3 - 1"), (previousMatch.FormattedMatch, previousMatch.ResultText));
            Assert.Equal("Basko H3 - Hurricanes", previousMatch.FormattedMatch);
        }

        /// <summary>
        /// With a team and a player but no matches, each widget shows its empty text, and the next
        /// match button creates a new match.
        /// </summary>
        [Fact]
        public void WithoutMatchesTheWidgetsShowTheirEmptyTextsAndTheButtonAddsAMatch()
        {
            AppFixture.EmptyDatabase();
            Team();
            Player("Jan", 9);

            var dashboard = StartDashboard();
            var nextMatch = (NextMatchWidgetViewModel)dashboard.Widgets[0];
            Assert.True(nextMatch.NoMatch && nextMatch.IsLoaded);
            Assert.Equal(("No upcoming matches planned.", "Add a match"), (nextMatch.NoMatchesText, nextMatch.ButtonText));
            // Without a next match there is no weather either.
            Assert.Null(nextMatch.Weather);

            var previousMatch = (PreviousMatchWidgetViewModel)dashboard.Widgets[1];
            Assert.True(previousMatch.NoMatch);
            // The previous match tile puts its empty text in the match line and leaves the result
            // empty.
            Assert.Equal(("No matches played yet.", string.Empty), (previousMatch.FormattedMatch, previousMatch.ResultText));

            var topScorers = (TopScorersWidgetViewModel)dashboard.Widgets[3];
            Assert.True(topScorers.NoData);
            Assert.Equal("No goals scored yet.", topScorers.NoDataText);
            // Show all with no goals opens nothing, so no screen has been shown since the start.
            AppFixture.OnMainThread(() => topScorers.ShowAllCommand.Execute(null));
            Assert.Empty(_app.Shown);

            Tap<NextMatchWidgetFragment>(Droid.Resource.Id.NextMatchWidget_Button);
            // The button opens the match editor for a new match, not the action screen.
            var newMatch = _app.Last<MatchViewModel>();
            Assert.True(newMatch.IsNewMatch);
            // A new match defaults to the competition type.
            Assert.Equal(MatchType.Competition, newMatch.Match.MatchType);
        }

        /// <summary>
        /// Leaves the main screen while its tile is still waiting to fade in and checks that the
        /// screen is destroyed.
        /// </summary>
        [Fact]
        public void LeavingTheAppBeforeTheNextMatchTileFadesInClosesItQuietly()
        {
            AppFixture.EmptyDatabase();
            Team();
            var context = Application.Context;
            // Starts without running until idle, so the main screen is on top while its queued
            // main-thread work is still pending.
            ActivityHost.Start(context, new Intent(context, typeof(Droid.SplashScreen)).SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask));
            var main = Assert.IsType<MainView>(ActivityHost.Top);
            // Back within the second the tile waits before it fades in; the main thread then runs until idle.
            AppFixture.Back();
            // Back ran that queued work to idle and the main screen still ended destroyed.
            Assert.True(main.IsDestroyed);
        }

        /// <summary>
        /// Checks the countdown with a whole number of days, then with a planned match whose time
        /// has passed.
        /// </summary>
        [Fact]
        public void TheCountdownNamesTheDaysBeyondADayAndShowsADashForAPlannedMatchThatIsPast()
        {
            AppFixture.EmptyDatabase();
            Team();
            var opponent = Opponent("Nuenen", "H2");
            // 3 days, 2 hours and 30 seconds ahead. The extra seconds keep the minutes at 00
            // during the run.
            Match(opponent, true, MatchType.Competition, MatchStatus.Planned, DateTime.Now.AddDays(3).AddHours(2).AddSeconds(30));

            var nextMatch = (NextMatchWidgetViewModel)StartDashboard().Widgets[0];
            Assert.Matches(@"^Starts in 3 day\(s\) and 2:00:[0-3]\d$", nextMatch.NextMatchCountDown);

            // A planned match 3 hours in the past becomes the next match, because it is earlier
            // than the one above.
            Match(opponent, false, MatchType.Friendly, MatchStatus.Planned, DateTime.Now.AddHours(-3));
            // The restart reloads the dashboard so the new row is read.
            nextMatch = (NextMatchWidgetViewModel)StartDashboard().Widgets[0];
            Assert.Equal("-", nextMatch.NextMatchCountDown);
            // A past planned match still counts as a match, so the tile shows a dash and not the
            // empty state.
            Assert.False(nextMatch.NoMatch);
        }
    }
}
