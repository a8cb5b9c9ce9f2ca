/*
 * Builds teams, matches, events and attendance with TestData, starts the app, and reads the
 * statistics tab's five chart widgets, the dashboard's top-scorers tile and the screens they open.
 * Columns turns a column chart into one string per category label, holding the values of all
 * column series joined by "/", so a whole chart compares in one assertion. ShowDetails opens a
 * details screen and Pick chooses a position in its match type spinner and returns the redrawn
 * plot. AppFixture.Back closes each details screen before the next one is opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Widget;
using Cirrious.CrossCore;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.Xamarin.Android;
using VelmeRex.Android.Views.Fragments.Statistics;
using VelmeRex.Android.Views.Statistics;
using VelmeRex.Core;
using VelmeRex.Core.Models;
using VelmeRex.Core.Models.Statistics;
using VelmeRex.Core.Services.MatchPlayService;
using VelmeRex.Core.ViewModels;
using VelmeRex.Core.ViewModels.Statistics;
using VelmeRex.Core.ViewModels.Statistics.Widgets;
using Xunit;
using static VelmeRex.Tests.TestData;
using Droid = VelmeRex.Android;

namespace VelmeRex.Tests
{
    [Collection("App")]
    public class StatisticsTests
    {
        private readonly AppFixture _app;

        public StatisticsTests(AppFixture app) { _app = app; }

        /// <summary>
        /// For label i of the first axis, takes item i of every series in series order; for
        /// example, values 1, 1 and 0 in three series give "label=1/1/0". The cast fails for a
        /// series that is not a ColumnSeries, so only column charts can be passed.
        /// </summary>
        private static string[] Columns(OxyPlot.PlotModel model)
            => ((CategoryAxis)model.Axes[0]).Labels.Select((label, i) => label + "=" + string.Join("/", model.Series.Cast<ColumnSeries>().Select(s => s.Items[i].Value))).ToArray();

        /// <summary>The widget fragments of the statistics tab (the main screen on top), in the order of its widgets.</summary>
        private static List<StatisticsWidgetFragment> WidgetFragments()
            => AppFixture.Tab<StatisticsView>("child4").SupportFragmentManager.Fragments.Cast<StatisticsWidgetFragment>().ToList();

        /// <summary>The plot a widget fragment shows.</summary>
        private static OxyPlot.PlotModel Plot(StatisticsWidgetFragment fragment)
            => fragment.View.FindViewById<PlotView>(Droid.Resource.Id.statisticsPlotView).Model;

        /// <summary>Taps the details button of a widget; returns the view model of the details screen it opened.</summary>
        private StatisticsDetailsViewModel ShowDetails(StatisticsWidgetFragment fragment)
        {
            fragment.View.FindViewById<Button>(Droid.Resource.Id.DetailsButton).PerformClick();
            // Running the main thread until idle lets the details screen open before _app.Last
            // reads its view model.
            ActivityHost.RunUntilIdle();
            return _app.Last<StatisticsDetailsViewModel>();
        }

        /// <summary>Picks the option at that position in the details screen's match type spinner; returns the plot the screen shows.</summary>
        private static OxyPlot.PlotModel Pick(int option)
        {
            ActivityHost.Top.FindViewById<Spinner>(Droid.Resource.Id.spinner).SetSelection(option);
            // Lets the screen redraw for the new selection before its plot is read.
            ActivityHost.RunUntilIdle();
            return ActivityHost.Top.FindViewById<PlotView>(Droid.Resource.Id.plotView).Model;
        }

        [Fact]
        public void TheStatisticsTabShowsFiveChartsAndTheirDetailsFilterByMatchType()
        {
            AppFixture.EmptyDatabase();
            Team();
            var jan = Player("Jan", 9);
            var kees = Player("Kees", 4);
            var piet = Player("Piet", 5);
            var opponent = Opponent("Oranje Zwart", "H4");
            // The competition match is won 2-1 and the friendly drawn 1-1, which gives Wins=1,
            // Draws=1 and Losses=0.
            var competition = Match(opponent, true, MatchType.Competition, MatchStatus.Finished, new DateTime(2024, 3, 5, 14, 30, 0));
            Event(competition, MatchEventType.GoalAhead, 10, jan);
            Event(competition, MatchEventType.GoalAhead, 12, jan);
            Event(competition, MatchEventType.AssistAhead, 12, kees);
            Event(competition, MatchEventType.YellowCardAhead, 20, kees);
            // Unknown, from the statically imported TestData, fills the player slot for goals
            // against.
            Event(competition, MatchEventType.GoalAgainst, 30, Unknown);
            var friendly = Match(opponent, false, MatchType.Friendly, MatchStatus.Finished, new DateTime(2024, 3, 12, 14, 30, 0));
            Event(friendly, MatchEventType.GoalAhead, 10, piet);
            Event(friendly, MatchEventType.GreenCardAhead, 20, kees);
            Event(friendly, MatchEventType.RedCardAhead, 25, piet);
            Event(friendly, MatchEventType.GoalAgainst, 30, Unknown);
            // PreparePlayersList creates each match's attendance rows. Marking one player not
            // present in the friendly gives that player 1 of 2 matches, shown as 50.
            var matchPlayService = Mvx.Resolve<IMatchPlayService>();
            foreach (var match in new[] { competition, friendly })
                matchPlayService.PreparePlayersList(match);
            var absent = matchPlayService.GetMatchPlayers(friendly).Single(p => p.PlayerId == piet.Id);
            absent.MatchPlayerStatus = MatchPlayerStatus.NotPresent;
            matchPlayService.UpdateMatchPlayer(absent);

            var main = Assert.IsType<MainViewModel>(_app.Start());
            var fragments = WidgetFragments();
            var widgets = fragments.Select(f => (StatisticsWidgetViewModel)f.ViewModel).ToList();
            // The fragments are expected in the same order as the view model's widgets.
            Assert.Equal(main.StatisticsViewModel.Widgets.Cast<StatisticsWidgetViewModel>(), widgets);
            Assert.Equal(new[] { "Match results", "Top scorers", "Assists", "Cards", "Attendance" }, widgets.Select(w => w.Title));
            Assert.All(widgets, widget => Assert.False(widget.NoData));
            Assert.Equal(new[] { "Wins=1", "Draws=1", "Losses=0" }, widgets[0].Statistics.Select(s => s.Label + "=" + s.Count));
            // The pie has two slices of 1, so the zero count for losses gets no slice.
            Assert.Equal(new[] { 1.0, 1.0 }, ((PieSeries)Plot(fragments[0]).Series.Single()).Slices.Select(s => s.Value));
            Assert.Equal(new[] { "Jan=2", "Piet=1" }, Columns(Plot(fragments[1])));
            Assert.Equal(new[] { "Kees=1" }, Columns(Plot(fragments[2])));
            // The three series are green, yellow and red cards in that order, as the per-type
            // checks below confirm. A yellow in the competition plus a green in the friendly give
            // 1/1/0, and the friendly's red gives 0/0/1.
            Assert.Equal(new[] { "Piet=0/0/1", "Kees=1/1/0" }, Columns(Plot(fragments[3])));
            Assert.Equal(new[] { "Jan=100", "Kees=100", "Piet=50" }, Columns(Plot(fragments[4])));
            Assert.Equal("{0}%", ((ColumnSeries)Plot(fragments[4]).Series.Single()).LabelFormatString);

            // Details of the cards chart, then each option of its match type spinner.
            var details = ShowDetails(fragments[3]);
            Assert.Equal(("Cards", PlotModelType.ColumnStack), (details.Title, details.PlotModelType));
            Assert.Equal(new[] { "All", "Competition", "Friendly" }, details.MatchTypeOptions);
            // Options 0, 1 and 2 are All, Competition and Friendly: the competition keeps only the
            // yellow card, and the friendly keeps the green and the red.
            var cards = new[] { 0, 1, 2 }.Select(option => Columns(Pick(option))).ToList();
            Assert.Equal(new[] { "Piet=0/0/1", "Kees=1/1/0" }, cards[0]);
            Assert.Equal(new[] { "Kees=0/1/0" }, cards[1]);
            Assert.Equal(new[] { "Piet=0/0/1", "Kees=1/0/0" }, cards[2]);
            AppFixture.Back();

            details = ShowDetails(fragments[0]);
            Assert.Equal(("Match results", PlotModelType.PieChart), (details.Title, details.PlotModelType));
            Pick(2);
            // Friendly only: its 1-1 result leaves a single draw.
            Assert.Equal(new[] { "Wins=0", "Draws=1", "Losses=0" }, details.DetailStatistics.Select(s => s.Label + "=" + s.Count));
            AppFixture.Back();

            ShowDetails(fragments[1]);
            // Competition only: the friendly's scorer drops out.
            Assert.Equal(new[] { "Jan=2" }, Columns(Pick(1)));
        }

        [Fact]
        public void WithoutPlayedMatchesEveryChartShowsItsNoDataText()
        {
            AppFixture.EmptyDatabase();
            Team();
            Player("Jan", 9);
            // The only match is planned and in the future, so nothing has been played yet.
            Match(Opponent("Basko", "H3"), true, MatchType.Competition, MatchStatus.Planned, DateTime.Now.AddDays(30));

            _app.Start();
            var fragments = WidgetFragments();
            var widgets = fragments.Select(f => (StatisticsWidgetViewModel)f.ViewModel).ToList();
            Assert.All(widgets, widget => Assert.True(widget.NoData));
            // Every series must be an empty pie; any other series type, or a pie with slices,
            // fails the check.
            Assert.All(fragments, fragment => Assert.DoesNotContain(Plot(fragment).Series.Cast<object>(), s => !(s is PieSeries pie) || pie.Slices.Count > 0));
            Assert.Equal(new[] { "No matches played yet.", "No goals scored yet.", "No assists recorded yet.", "No cards recorded yet.", "No data available yet." }, widgets.Select(w => w.NoDataText));
        }

        [Fact]
        public void TheScorerListsLeaveOutUnknownScorersAndDeletedMatchesWhileTheDetailsCountThemAsUnknown()
        {
            AppFixture.EmptyDatabase();
            Team();
            // Player i scores i + 1 goals at minutes 10 * i + goal, so the four players score 1 to
            // 4 goals.
            var players = new[] { "Ann", "Bo", "Cas", "Dex" }.Select((name, i) => Player(name, i + 1)).ToArray();
            var opponent = Opponent("Nuenen", "H2");
            var match = Match(opponent, true, MatchType.Competition, MatchStatus.Finished, new DateTime(2024, 3, 5, 14, 30, 0));
            for (var i = 0; i < players.Length; i++)
                for (var goal = 0; goal <= i; goal++)
                    Event(match, MatchEventType.GoalAhead, 10 * i + goal, players[i]);
            // Five goals with no known scorer, at minutes 60 to 64.
            for (var goal = 0; goal < 5; goal++)
                Event(match, MatchEventType.GoalAhead, 60 + goal, Unknown);
            var deleted = Match(opponent, false, MatchType.Competition, MatchStatus.Finished, new DateTime(2024, 3, 12, 14, 30, 0));
            Event(deleted, MatchEventType.GoalAhead, 5, players[0]);
            Event(deleted, MatchEventType.GoalAhead, 6, players[0]);
            Event(deleted, MatchEventType.GoalAhead, 7, players[0]);
            Event(deleted, MatchEventType.GoalAhead, 8, players[0]);
            // The first player's four extra goals are on a match marked deleted afterwards; no
            // list or chart counts them, so that player keeps 1.
            deleted.IsDeleted = true;
            Core.Infrastructure.DatabaseHelper.Instance.Connection.Update(deleted);

            var main = Assert.IsType<MainViewModel>(_app.Start());
            // Dashboard widget 3 is the top-scorers tile, which shows only the top two (Nr is 2)
            // and leaves the unknown scorer out.
            var widget = (TopScorersWidgetViewModel)main.DashboardViewModel.Widgets[3];
            Assert.Equal(new[] { "Dex 4  goals", "Cas 3  goals" }, widget.TopScorers.Select(t => t.Name + " " + t.Count));
            Assert.Equal(2, widget.Nr);
            // The tile's button is bound to the command. The list binding reads the scorers when they are announced.
            var announced = new List<int>();
            // Hooks the view model of each screen created while the command runs and records the
            // list size each time TopScorers is announced; a single entry of 4 means the full list
            // was announced once.
            void Watch(Activity screen, Intent intent)
            {
                if (((Cirrious.MvvmCross.Views.IMvxView)screen).ViewModel is TopScorersViewModel scorers)
                    scorers.PropertyChanged += (sender, e) => { if (e.PropertyName == "TopScorers") announced.Add(scorers.TopScorers.Count); };
            }
            ActivityHost.Created += Watch;
            AppFixture.OnMainThread(() => widget.ShowAllCommand.Execute(null));
            // Unsubscribed right after, so screens opened later in this test are not hooked.
            ActivityHost.Created -= Watch;
            Assert.Equal(new[] { 4 }, announced);
            var all = _app.Last<TopScorersViewModel>();
            Assert.Equal(("Top scorers", "Done"), (all.Title, all.DoneText));
            Assert.Equal(new[] { "Dex 4  goals", "Cas 3  goals", "Bo 2  goals", "Ann 1  goals" }, all.TopScorers.Select(t => t.Name + " " + t.Count));
            AppFixture.Back();

            var details = ShowDetails(WidgetFragments().Single(f => ((StatisticsWidgetViewModel)f.ViewModel).StatisticsType == StatisticsType.TopScorers));
            // The details chart counts the five unknown goals under "Unknown", first as the
            // largest count, but still leaves out the deleted match's goals.
            Assert.Equal(new[] { "Unknown=5", "Dex=4", "Cas=3", "Bo=2", "Ann=1" }, details.DetailStatistics.Select(s => s.Label + "=" + s.Count));
        }
    }
}
