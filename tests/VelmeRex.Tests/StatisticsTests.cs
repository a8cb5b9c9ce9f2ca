using System;
using System.Linq;
using System.Threading.Tasks;
using Cirrious.CrossCore;
using OxyPlot.Axes;
using OxyPlot.Series;
using VelmeRex.Core;
using VelmeRex.Core.Models;
using VelmeRex.Core.Models.Statistics;
using VelmeRex.Core.Services.MatchPlayService;
using VelmeRex.Core.ViewModels;
using VelmeRex.Core.ViewModels.Statistics;
using VelmeRex.Core.ViewModels.Statistics.Widgets;
using Xunit;
using static VelmeRex.Tests.TestData;

namespace VelmeRex.Tests
{
    [Collection("App")]
    public class StatisticsTests
    {
        private readonly AppFixture _app;

        public StatisticsTests(AppFixture app) { _app = app; }

        /// <summary>The details screen's spinner: the option's position in MatchTypeOptions picks the filter.</summary>
        private static readonly MatchType?[] FilterOfOption = { null, MatchType.Competition, MatchType.Friendly };

        private static string[] Columns(OxyPlot.PlotModel model)
            => ((CategoryAxis)model.Axes[0]).Labels.Select((label, i) => label + "=" + string.Join("/", model.Series.Cast<ColumnSeries>().Select(s => s.Items[i].Value))).ToArray();

        [Fact]
        public async Task TheStatisticsTabShowsFiveChartsAndTheirDetailsFilterByMatchType()
        {
            AppFixture.EmptyDatabase();
            Team();
            var jan = Player("Jan", 9);
            var kees = Player("Kees", 4);
            var piet = Player("Piet", 5);
            var opponent = Opponent("Oranje Zwart", "H4");
            var competition = Match(opponent, true, MatchType.Competition, MatchStatus.Finished, new DateTime(2024, 3, 5, 14, 30, 0));
            Event(competition, MatchEventType.GoalAhead, 10, jan);
            Event(competition, MatchEventType.GoalAhead, 12, jan);
            Event(competition, MatchEventType.AssistAhead, 12, kees);
            Event(competition, MatchEventType.YellowCardAhead, 20, kees);
            Event(competition, MatchEventType.GoalAgainst, 30, Unknown);
            var friendly = Match(opponent, false, MatchType.Friendly, MatchStatus.Finished, new DateTime(2024, 3, 12, 14, 30, 0));
            Event(friendly, MatchEventType.GoalAhead, 10, piet);
            Event(friendly, MatchEventType.GreenCardAhead, 20, kees);
            Event(friendly, MatchEventType.RedCardAhead, 25, piet);
            Event(friendly, MatchEventType.GoalAgainst, 30, Unknown);
            var matchPlayService = Mvx.Resolve<IMatchPlayService>();
            foreach (var match in new[] { competition, friendly })
                matchPlayService.PreparePlayersList(match);
            var absent = matchPlayService.GetMatchPlayers(friendly).Single(p => p.PlayerId == piet.Id);
            absent.MatchPlayerStatus = MatchPlayerStatus.NotPresent;
            matchPlayService.UpdateMatchPlayer(absent);

            var main = Assert.IsType<MainViewModel>(_app.Start());
            var widgets = main.StatisticsViewModel.Widgets.Cast<StatisticsWidgetViewModel>().ToList();
            Assert.Equal(new[] { "Match results", "Top scorers", "Assists", "Cards", "Attendance" }, widgets.Select(w => w.Title));
            foreach (var widget in widgets)
            {
                await widget.LoadData();
                Assert.False(widget.NoData);
            }
            Assert.Equal(new[] { "Wins=1", "Draws=1", "Losses=0" }, widgets[0].Statistics.Select(s => s.Label + "=" + s.Count));
            Assert.Equal(new[] { 1.0, 1.0 }, ((PieSeries)widgets[0].PlotModel.Series.Single()).Slices.Select(s => s.Value));
            Assert.Equal(new[] { "Jan=2", "Piet=1" }, Columns(widgets[1].PlotModel));
            Assert.Equal(new[] { "Kees=1" }, Columns(widgets[2].PlotModel));
            Assert.Equal(new[] { "Piet=0/0/1", "Kees=1/1/0" }, Columns(widgets[3].PlotModel));
            Assert.Equal(new[] { "Jan=100", "Kees=100", "Piet=50" }, Columns(widgets[4].PlotModel));
            Assert.Equal("{0}%", ((ColumnSeries)widgets[4].PlotModel.Series.Single()).LabelFormatString);

            // Details of the cards chart, then each option of its match type spinner.
            widgets[3].GoToDetails();
            var details = _app.Last<StatisticsDetailsViewModel>();
            Assert.Equal(("Cards", PlotModelType.ColumnStack), (details.Title, details.PlotModelType));
            Assert.Equal(new[] { "All", "Competition", "Friendly" }, details.MatchTypeOptions);
            var cards = FilterOfOption.Select(filter => { details.MatchType = filter; details.LoadData(); return Columns(details.DetailPlotModel); }).ToList();
            Assert.Equal(new[] { "Piet=0/0/1", "Kees=1/1/0" }, cards[0]);
            Assert.Equal(new[] { "Kees=0/1/0" }, cards[1]);
            Assert.Equal(new[] { "Piet=0/0/1", "Kees=1/0/0" }, cards[2]);

            widgets[0].GoToDetails();
            details = _app.Last<StatisticsDetailsViewModel>();
            Assert.Equal(("Match results", PlotModelType.PieChart), (details.Title, details.PlotModelType));
            details.MatchType = MatchType.Friendly;
            details.LoadData();
            Assert.Equal(new[] { "Wins=0", "Draws=1", "Losses=0" }, details.DetailStatistics.Select(s => s.Label + "=" + s.Count));

            widgets[1].GoToDetails();
            details = _app.Last<StatisticsDetailsViewModel>();
            details.MatchType = MatchType.Competition;
            details.LoadData();
            Assert.Equal(new[] { "Jan=2" }, Columns(details.DetailPlotModel));
        }

        [Fact]
        public async Task WithoutPlayedMatchesEveryChartShowsItsNoDataText()
        {
            AppFixture.EmptyDatabase();
            Team();
            Player("Jan", 9);
            Match(Opponent("Basko", "H3"), true, MatchType.Competition, MatchStatus.Planned, DateTime.Now.AddDays(30));

            var main = Assert.IsType<MainViewModel>(_app.Start());
            var widgets = main.StatisticsViewModel.Widgets.Cast<StatisticsWidgetViewModel>().ToList();
            foreach (var widget in widgets)
            {
                await widget.LoadData();
                Assert.True(widget.NoData);
                Assert.Empty(widget.PlotModel.Series.Cast<object>().Where(s => !(s is PieSeries pie) || pie.Slices.Count > 0));
            }
            Assert.Equal(new[] { "No matches played yet.", "No goals scored yet.", "No assists recorded yet.", "No cards recorded yet.", "No data available yet." }, widgets.Select(w => w.NoDataText));
        }

        [Fact]
        public async Task TheScorerListsLeaveOutUnknownScorersAndDeletedMatchesWhileTheDetailsCountThemAsUnknown()
        {
            AppFixture.EmptyDatabase();
            Team();
            var players = new[] { "Ann", "Bo", "Cas", "Dex" }.Select((name, i) => Player(name, i + 1)).ToArray();
            var opponent = Opponent("Nuenen", "H2");
            var match = Match(opponent, true, MatchType.Competition, MatchStatus.Finished, new DateTime(2024, 3, 5, 14, 30, 0));
            for (var i = 0; i < players.Length; i++)
                for (var goal = 0; goal <= i; goal++)
                    Event(match, MatchEventType.GoalAhead, 10 * i + goal, players[i]);
            for (var goal = 0; goal < 5; goal++)
                Event(match, MatchEventType.GoalAhead, 60 + goal, Unknown);
            var deleted = Match(opponent, false, MatchType.Competition, MatchStatus.Finished, new DateTime(2024, 3, 12, 14, 30, 0));
            Event(deleted, MatchEventType.GoalAhead, 5, players[0]);
            Event(deleted, MatchEventType.GoalAhead, 6, players[0]);
            Event(deleted, MatchEventType.GoalAhead, 7, players[0]);
            Event(deleted, MatchEventType.GoalAhead, 8, players[0]);
            deleted.IsDeleted = true;
            Core.Infrastructure.DatabaseHelper.Instance.Connection.Update(deleted);

            var main = Assert.IsType<MainViewModel>(_app.Start());
            var widget = (TopScorersWidgetViewModel)main.DashboardViewModel.Widgets[3];
            await widget.LoadData();
            Assert.Equal(new[] { "Dex 4  goals", "Cas 3  goals" }, widget.TopScorers.Select(t => t.Name + " " + t.Count));
            Assert.Equal(2, widget.Nr);
            widget.ShowAllCommand.Execute(null);
            var all = _app.Last<TopScorersViewModel>();
            Assert.Equal(("Top scorers", "Done"), (all.Title, all.DoneText));
            all.LoadData();
            for (var wait = 0; wait < 100 && (all.TopScorers == null || all.TopScorers.Count < 4); wait++)
                await Task.Delay(20);
            Assert.Equal(new[] { "Dex 4  goals", "Cas 3  goals", "Bo 2  goals", "Ann 1  goals" }, all.TopScorers.Select(t => t.Name + " " + t.Count));

            var statistics = main.StatisticsViewModel.Widgets.Cast<StatisticsWidgetViewModel>().Single(w => w.StatisticsType == StatisticsType.TopScorers);
            statistics.GoToDetails();
            var details = _app.Last<StatisticsDetailsViewModel>();
            Assert.Equal(new[] { "Unknown=5", "Dex=4", "Cas=3", "Bo=2", "Ann=1" }, details.DetailStatistics.Select(s => s.Label + "=" + s.Count));
        }
    }
}
