using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Converters;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Droid.Fragging.Fragments;
using Cirrious.MvvmCross.Droid.Views;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using Xunit;
using Droid = VelmeRex.Android;
using Vm = VelmeRex.Core.ViewModels;

namespace VelmeRex.Tests
{
    [Collection("App")]
    public class AndroidScreensTests
    {
        private readonly AppFixture _app;

        public AndroidScreensTests(AppFixture app) { _app = app; }

        /// <summary>
        /// Every view model the core shows on the Android paths (ShowViewModel) and every tab view
        /// model the Android tab screens open (CreateIntentFor), with the view that must show it.
        /// </summary>
        private static readonly (Type ViewModel, Type View)[] Screens =
        {
            (typeof(Vm.FirstRun.FirstRunStep1ViewModel), typeof(Droid.Views.FirstRun.FirstRunStep1View)),
            (typeof(Vm.FirstRun.FirstRunStep2ViewModel), typeof(Droid.Views.FirstRun.FirstRunStep2View)),
            (typeof(Vm.FirstRun.FirstRunStep3ViewModel), typeof(Droid.Views.FirstRun.FirstRunStep3View)),
            (typeof(Vm.FirstRun.FirstRunStep4ViewModel), typeof(Droid.Views.FirstRun.FirstRunStep4View)),
            (typeof(Vm.MainViewModel), typeof(Droid.Views.MainView)),
            (typeof(Core.FeedbackViewModel), typeof(Droid.FeedbackView)),
            (typeof(Core.TopScorersViewModel), typeof(Droid.TopScorersView)),
            (typeof(Vm.Settings.SettingsViewModel), typeof(Droid.Views.Settings.SettingsView)),
            (typeof(Vm.Statistics.StatisticsDetailsViewModel), typeof(Droid.Views.Statistics.StatisticsDetailsView)),
            (typeof(Vm.Matches.MatchesViewModel), typeof(Droid.Views.MatchesView)),
            (typeof(Vm.Matches.MatchViewModel), typeof(Droid.Views.Matches.MatchView)),
            (typeof(Vm.Matches.Opponents.OpponentsViewModel), typeof(Droid.Views.Matches.Opponents.OpponentsView)),
            (typeof(Vm.Matches.Opponents.OpponentViewModel), typeof(Droid.Views.Matches.Opponents.OpponentView)),
            (typeof(Vm.Matches.PlayMatch.MatchActionViewModel), typeof(Droid.Views.Matches.PlayMatch.MatchActionView)),
            (typeof(Vm.Matches.PlayMatch.MatchPlayerListViewModel), typeof(Droid.Views.Matches.PlayMatch.MatchPlayerListView)),
            (typeof(Vm.Matches.PlayMatch.MatchPlayerStatusViewModel), typeof(Droid.Views.Matches.PlayMatch.MatchPlayerStatusView)),
            (typeof(Vm.Matches.PlayMatch.MatchPreparationViewModel), typeof(Droid.Views.Matches.PlayMatch.MatchPreparationView)),
            (typeof(Vm.Matches.PlayMatch.MatchSelectFormationViewModel), typeof(Droid.Views.Matches.PlayMatch.MatchSelectFormationView)),
            (typeof(Vm.Matches.PlayMatch.Match.PlayMatchViewModel), typeof(Droid.Views.Matches.PlayMatch.PlayMatchView)),
            (typeof(Vm.Matches.PlayedMatch.PlayedMatchViewModel), typeof(Droid.Views.Matches.PlayedMatch.PlayedMatchView)),
            // MainView's tabs
            (typeof(Vm.DashboardViewModel), typeof(Droid.Views.DashboardView)),
            (typeof(Vm.Team.TeamViewModel), typeof(Droid.Views.Team.TeamView)),
            (typeof(Vm.Matches.MatchTypeViewModel), typeof(Droid.Views.MatchTypeView)),
            (typeof(Vm.Statistics.StatisticsViewModel), typeof(Droid.Views.Statistics.StatisticsView)),
            // MatchesView's tabs
            (typeof(Vm.Matches.MatchesNewViewModel), typeof(Droid.Views.Matches.MatchesNewView)),
            (typeof(Vm.Matches.MatchesOldViewModel), typeof(Droid.Views.Matches.MatchesOldView)),
            // PlayMatchView's tabs
            (typeof(Vm.Matches.PlayMatch.Match.PlayMatchInputViewModel), typeof(Droid.Views.Matches.PlayMatch.PlayMatchInputView)),
            (typeof(Vm.Matches.PlayMatch.Match.PlayMatchTacticsViewModel), typeof(Droid.Views.Matches.PlayMatch.PlayMatchTacticsView)),
            (typeof(Vm.Matches.PlayMatch.Match.PlayMatchNotesViewModel), typeof(Droid.Views.Matches.PlayMatch.PlayMatchNotesView)),
            // PlayedMatchView's tabs
            (typeof(Vm.Matches.PlayedMatch.PlayedMatchSummaryViewModel), typeof(Droid.Views.Matches.PlayedMatch.PlayedMatchSummaryView)),
            (typeof(Vm.Matches.PlayedMatch.PlayedMatchEventsViewModel), typeof(Droid.Views.Matches.PlayedMatch.PlayedMatchEventsView)),
            (typeof(Vm.Matches.PlayedMatch.PlayedMatchNotesViewModel), typeof(Droid.Views.Matches.PlayedMatch.PlayedMatchNotesView)),
        };

        [Fact]
        public void EveryViewModelTheScreensNavigateToHasItsView()
        {
            _app.Start();
            var presenter = (MvxAndroidViewPresenter)Mvx.Resolve<IMvxAndroidViewPresenter>();
            Assert.Equal("VelmeRex.Android.Utils.CustomPresenter", presenter.GetType().FullName);

            foreach (var screen in Screens)
                Assert.Equal(screen.View, presenter.FindViewType(screen.ViewModel));
        }

        /// <summary>Records every data context a fragment is bound to.</summary>
        private class RecordingBindingContext : IMvxBindingContext
        {
            private readonly List<object> _bound;
            private object _dataContext;

            public RecordingBindingContext(object dataContext, List<object> bound)
            {
                _dataContext = dataContext;
                _bound = bound;
            }

            public object DataContext
            {
                get { return _dataContext; }
                set
                {
                    _dataContext = value;
                    lock (_bound) _bound.Add(value);
                }
            }
        }

        [Fact]
        public async Task TheDashboardRebindsItsWidgetTilesToTheLoadedWidgets()
        {
            var main = _app.StartWithTeam();
            var player = TestData.Player("Eva", 9);
            var db = DatabaseHelper.Instance.Connection;
            var match = new Match { MatchStatus = MatchStatus.Finished, Scheduled = DateTime.Now.AddDays(-1) };
            db.Insert(match);
            db.Insert(new MatchEvent { MatchId = match.Id, SecondaryEventId = player.Id, Type = MatchEventType.GoalAhead, PayLoad = "0||Eva" });

            // The dashboard tab as MainView opens it, with the containers its layout holds.
            var presenter = (MvxAndroidViewPresenter)Mvx.Resolve<IMvxAndroidViewPresenter>();
            var context = global::Android.App.Application.Context;
            global::Android.App.ActivityHost.Start(context, new global::Android.Content.Intent(context, presenter.FindViewType(typeof(Vm.DashboardViewModel))) { Payload = main.DashboardViewModel });
            var dashboard = (Droid.Views.DashboardView)global::Android.App.ActivityHost.Top;
            foreach (var id in new[] { Droid.Resource.Id.DashboardLeft, Droid.Resource.Id.DashboardRight, Droid.Resource.Id.DashboardFooter })
                dashboard.Window.DecorView.AddView(new global::Android.Widget.LinearLayout { Id = id });
            dashboard.Window.DecorView.AddView(new global::Android.Widget.ScrollView { Id = Droid.Resource.Id.scrollView1 });
            dashboard.PerformCreate(null);

            var bound = new List<object>();
            foreach (MvxFragment fragment in dashboard.SupportFragmentManager.Fragments)
                fragment.BindingContext = new RecordingBindingContext(fragment.DataContext, bound);
            dashboard.PerformStart();
            for (var i = 0; i < 200 && bound.Count < 3; i++)
                await Task.Delay(50);

            // Each tile but the feedback one is bound again to its widget once the widget has loaded.
            var widgets = main.DashboardViewModel.Widgets;
            Assert.Equal(new object[] { widgets[0], widgets[1], widgets[3] }, bound);
            var topScorers = (Core.TopScorersWidgetViewModel)bound[2];
            Assert.Equal("Eva", Assert.Single(topScorers.TopScorers).Name);
        }

        private static object Convert(IMvxValueConverter converter, object value)
            => converter.Convert(value, typeof(int), null, CultureInfo.InvariantCulture);

        [Fact]
        public void TheConvertersPickTheIconForEachCoreValue()
        {
            _app.Start();
            var events = new Droid.Converters.MatchEventIconConverter();
            Assert.Equal(Droid.Resource.Drawable.gol, Convert(events, new MatchEvent { Type = MatchEventType.GoalAgainst }));
            Assert.Equal(Droid.Resource.Drawable.corner, Convert(events, new MatchEvent { Type = MatchEventType.CornerAhead }));
            Assert.Equal(Droid.Resource.Drawable.penalty, Convert(events, new MatchEvent { Type = MatchEventType.PenaltyAgainst }));
            // Field hockey (the configured sport) gets the hockey card and foul icons and the hfoam fallback.
            Assert.Equal(Droid.Resource.Drawable.hockeycard, Convert(events, new MatchEvent { Type = MatchEventType.RedCardAhead }));
            Assert.Equal(Droid.Resource.Drawable.hockeyfoam, Convert(events, new MatchEvent { Type = MatchEventType.FoulAgainst }));
            Assert.Equal(Droid.Resource.Drawable.hfoam, Convert(events, new MatchEvent { Type = MatchEventType.PenaltyCornerAhead }));
            // A weather event carries "type|kelvin"; MatchActionView builds "type|" for the forecast.
            Assert.Equal(Droid.Resource.Drawable.weatherrw, Convert(events, new MatchEvent { Type = MatchEventType.Weather, PayLoad = (int)WeatherType.Rain + "|285.3" }));
            Assert.Equal(Droid.Resource.Drawable.wheatherlsd, events.GetWeatherImage(new MatchEvent { PayLoad = (int)WeatherType.Clear + "|" }));
            Assert.Equal(0, events.GetWeatherImage(new MatchEvent { PayLoad = (int)WeatherType.Mist + "|" }));

            var weather = new Droid.Converters.WeatherIconConverter();
            Assert.Equal(Droid.Resource.Drawable.sunny, Convert(weather, WeatherType.Clear));
            Assert.Equal(Droid.Resource.Drawable.fog, Convert(weather, WeatherType.Mist));
            Assert.Equal(0, Convert(weather, WeatherType.Snow));

            var matchIcon = new Droid.Converters.MatchIconConverter();
            var whiteMatchIcon = new Droid.Converters.MatchIconWhiteConverter();
            Assert.Equal(Droid.Resource.Drawable.ball_img_outlined, Convert(matchIcon, MatchType.Competition));
            Assert.Equal(Droid.Resource.Drawable.ball_img_filled_white, Convert(whiteMatchIcon, MatchType.Cup));
            Assert.Equal(Droid.Resource.Drawable.ball_img, Convert(matchIcon, MatchType.Friendly));

            var status = new Droid.Converters.PlayerStatusIconConverter();
            Assert.Equal(
                new object[] { Droid.Resource.Drawable.circle_on, Droid.Resource.Drawable.circle_off, Droid.Resource.Drawable.circle_injured, Droid.Resource.Drawable.circle_suspended },
                new[] { MatchPlayerStatus.Base, MatchPlayerStatus.Sub, MatchPlayerStatus.Injured, MatchPlayerStatus.NotPresent }.Select(s => Convert(status, s)));
        }

        [Fact]
        public void TheStatisticsFilterPositionsPickTheMatchTypesTheViewModelOffers()
        {
            var main = _app.StartWithTeam();

            // The top scorers chart's details, opened from its statistics widget.
            var widget = main.StatisticsViewModel.Widgets.Cast<Vm.Statistics.Widgets.StatisticsWidgetViewModel>().First(w => w.StatisticsType == Core.Models.Statistics.StatisticsType.TopScorers);
            widget.GoToDetails();
            var details = Assert.IsType<Droid.Views.Statistics.StatisticsDetailsView>(global::Android.App.ActivityHost.Top);
            details.Window.DecorView.AddView(new OxyPlot.Xamarin.Android.PlotView { Id = Droid.Resource.Id.plotView });
            details.Window.DecorView.AddView(new global::Android.Widget.LinearLayout { Id = Droid.Resource.Id.LoadingLayout });
            var viewModel = (Vm.Statistics.StatisticsDetailsViewModel)details.ViewModel;

            var picked = new List<MatchType?>();
            for (var position = 0; position < 4; position++)
            {
                details.OnItemSelected(null, null, position, position);
                picked.Add(viewModel.MatchType);
            }

            Assert.Equal(new[] { viewModel.AllText, viewModel.CompetitionText, viewModel.FriendlyText }, viewModel.MatchTypeOptions);
            Assert.Equal(new MatchType?[] { null, MatchType.Competition, MatchType.Friendly, MatchType.Cup }, picked);
        }
    }
}
