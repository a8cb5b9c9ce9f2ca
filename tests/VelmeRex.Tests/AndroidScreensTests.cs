/*
 * Checks that the Android app shows each core view model in its own view and keeps the screens'
 * lifecycles straight. The Screens table pairs each view model with its view. The first test
 * checks those pairs against the presenter's lookup. The first 20 entries are also the order in
 * which the second test opens screens and then checks them. Other tests show that the dashboard
 * tab rebinds its tiles after the main screen returns, that the converters map core values to
 * drawables, and that the statistics spinner sets the view model's match type. All tests share one
 * AppFixture, so each test restarts the app first.
 */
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
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using Xunit;
using Droid = VelmeRex.Android;
using Vm = VelmeRex.Core.ViewModels;

namespace VelmeRex.Tests
{
    /// <summary>
    /// Joins the "App" collection so this class shares the one AppFixture with the other test
    /// classes and never runs alongside them.
    /// </summary>
    [Collection("App")]
    public class AndroidScreensTests
    {
        /// <summary>
        /// The shared fixture: its Start and StartWithTeam restart the app in a new task, so every
        /// test begins from the launcher.
        /// </summary>
        private readonly AppFixture _app;

        /// <summary>
        /// xUnit passes in the collection's single AppFixture instance.
        /// </summary>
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

        /// <summary>
        /// Checks the mapping only, without opening any screen: for every pair, the presenter's
        /// FindViewType must give exactly the listed view.
        /// </summary>
        [Fact]
        public void EveryViewModelTheScreensNavigateToHasItsView()
        {
            // The app must have started so that Mvx.Resolve finds the presenter that the app's
            // setup registered.
            _app.Start();
            // The resolved interface is cast to MvxAndroidViewPresenter because FindViewType is
            // reached through that class.
            var presenter = (MvxAndroidViewPresenter)Mvx.Resolve<IMvxAndroidViewPresenter>();
            // The presenter must be the app's own subclass, checked by its full type name, so that
            // the lookups below run through it.
            Assert.Equal("VelmeRex.Android.Utils.CustomPresenter", presenter.GetType().FullName);

            // A view model with no view, or with a different view, fails on that pair and shows
            // the expected type.
            foreach (var screen in Screens)
                Assert.Equal(screen.View, presenter.FindViewType(screen.ViewModel));
        }

        /// <summary>Shows a view model through the app's dispatcher with the bundle given, as the screens ask for it.</summary>
        private static global::Android.App.Activity Show(Type viewModel, params (string Key, object Value)[] data)
        {
            // Every value is turned into a string with string.Empty + value before it goes into
            // the bundle, so ("id", 7) is stored as "7", the form in which the screens read their
            // parameters.
            var bundle = new MvxBundle();
            foreach (var (key, value) in data)
                bundle.Data.Add(key, string.Empty + value);
            // The dispatcher sends the request through the app's presenter, which has the host
            // start the view's activity.
            Mvx.Resolve<IMvxViewDispatcher>().ShowViewModel(new MvxViewModelRequest(viewModel, bundle));
            // The main thread runs until it is idle, so the new activity is created and resumed
            // before Top is read.
            global::Android.App.ActivityHost.RunUntilIdle();
            // Returns whatever is on top. If no new activity was started, this is the screen that
            // was there before, and the caller's type check catches it.
            return global::Android.App.ActivityHost.Top;
        }

        /// <summary>
        /// Seeds a team, players and two matches. It then opens the 20 non-tab screens in table
        /// order and checks their types, the back stack and each tab holder's tabs. Finally it
        /// finishes the screens from the top down and checks that each one, and its tabs, are
        /// destroyed.
        /// </summary>
        [Fact]
        public void EveryScreenRunsItsOwnLifecycleAndItsTabsFollowIt()
        {
            // Empties the database and saves a team, then restarts, so the ids created below are
            // the only ones there.
            _app.StartWithTeam();
            var db = DatabaseHelper.Instance.Connection;
            // Twelve players, named P1 to P12 and numbered 1 to 12.
            var players = Enumerable.Range(1, 12).Select(n => TestData.Player("P" + n, n)).ToList();
            var opponent = TestData.Opponent("Tigers", "H1");
            // One planned match, dated tomorrow, and one finished match, dated yesterday, against
            // the same opponent. The planned one feeds the match screens, and the finished one
            // feeds PlayedMatchView.
            var planned = TestData.Match(opponent, true, MatchType.Competition, MatchStatus.Planned, DateTime.Now.AddDays(1));
            var played = TestData.Match(opponent, false, MatchType.Friendly, MatchStatus.Finished, DateTime.Now.AddDays(-1));
            // All twelve players are put on the planned match with Base status, so the player
            // list, formation and status screens have rows to show.
            foreach (var player in players)
                db.Insert(new MatchPlayer { MatchId = planned.Id, PlayerId = player.Id, MatchPlayerStatus = MatchPlayerStatus.Base });
            // The played match gets one event by P1 and one note, so its events and notes tabs
            // have content.
            TestData.Event(played, MatchEventType.GoalAhead, 12, players[0]);
            TestData.Note(played, 20, "Good press");
            // MatchPlayerStatusViewModel takes a MatchPlayer row id, not a player id, so the first
            // inserted row is read back here.
            var matchPlayer = db.Table<MatchPlayer>().First();

            // Maps each tab holder to its tab views in tab order. The view at index i is the
            // activity tagged "child" + (i + 1).
            var tabs = new Dictionary<Type, Type[]>
            {
                [typeof(Droid.Views.MainView)] = new[] { typeof(Droid.Views.DashboardView), typeof(Droid.Views.Team.TeamView), typeof(Droid.Views.MatchTypeView), typeof(Droid.Views.Statistics.StatisticsView) },
                [typeof(Droid.Views.MatchesView)] = new[] { typeof(Droid.Views.Matches.MatchesNewView), typeof(Droid.Views.Matches.MatchesOldView) },
                [typeof(Droid.Views.Matches.PlayMatch.PlayMatchView)] = new[] { typeof(Droid.Views.Matches.PlayMatch.PlayMatchInputView), typeof(Droid.Views.Matches.PlayMatch.PlayMatchTacticsView), typeof(Droid.Views.Matches.PlayMatch.PlayMatchNotesView) },
                [typeof(Droid.Views.Matches.PlayedMatch.PlayedMatchView)] = new[] { typeof(Droid.Views.Matches.PlayedMatch.PlayedMatchSummaryView), typeof(Droid.Views.Matches.PlayedMatch.PlayedMatchEventsView), typeof(Droid.Views.Matches.PlayedMatch.PlayedMatchNotesView) },
            };
            // The enum values go in as ints, so Show stores their numeric strings.
            var statistics = new (string, object)[] { ("Title", "Top scorers"), ("PlotModelType", (int)Core.Models.Statistics.PlotModelType.Columm), ("StatsType", (int)Core.Models.Statistics.StatisticsType.TopScorers) };
            // The order of this list must match the first 20 entries of Screens, because the type
            // check below compares the two sequences element by element.
            var opened = new List<global::Android.App.Activity>
            {
                // The four first-run steps come first; the main screen opened after them clears
                // them.
                Show(typeof(Vm.FirstRun.FirstRunStep1ViewModel)), Show(typeof(Vm.FirstRun.FirstRunStep2ViewModel)),
                Show(typeof(Vm.FirstRun.FirstRunStep3ViewModel)), Show(typeof(Vm.FirstRun.FirstRunStep4ViewModel)),
                Show(typeof(Vm.MainViewModel)), Show(typeof(Core.FeedbackViewModel)), Show(typeof(Core.TopScorersViewModel)),
                Show(typeof(Vm.Settings.SettingsViewModel)), Show(typeof(Vm.Statistics.StatisticsDetailsViewModel), statistics),
                Show(typeof(Vm.Matches.MatchesViewModel), ("type", (int)MatchType.Competition)),
                Show(typeof(Vm.Matches.MatchViewModel), ("id", planned.Id), ("type", (int)MatchType.Competition)),
                Show(typeof(Vm.Matches.Opponents.OpponentsViewModel)), Show(typeof(Vm.Matches.Opponents.OpponentViewModel), ("id", opponent.Id)),
                Show(typeof(Vm.Matches.PlayMatch.MatchActionViewModel), ("id", planned.Id)),
                Show(typeof(Vm.Matches.PlayMatch.MatchPlayerListViewModel), ("id", planned.Id)),
                Show(typeof(Vm.Matches.PlayMatch.MatchPlayerStatusViewModel), ("id", matchPlayer.Id)),
                Show(typeof(Vm.Matches.PlayMatch.MatchPreparationViewModel), ("id", planned.Id)),
                Show(typeof(Vm.Matches.PlayMatch.MatchSelectFormationViewModel), ("id", planned.Id)),
                Show(typeof(Vm.Matches.PlayMatch.Match.PlayMatchViewModel), ("id", planned.Id)),
                Show(typeof(Vm.Matches.PlayedMatch.PlayedMatchViewModel), ("id", played.Id)),
            };

            // Each screen came up over the one before (the main screen cleared the wizard) with its content view.
            Assert.Equal(Screens.Take(20).Select(s => s.View), opened.Select(a => a.GetType()));
            // The back stack holds exactly the 16 screens from the main screen on, in the order
            // they were opened. Sequence equality also checks that order.
            Assert.Equal(opened.Skip(4), global::Android.App.ActivityHost.BackStack);
            // The wizard screens must be destroyed, not just stopped behind the main screen.
            Assert.All(opened.Take(4), a => Assert.True(a.IsDestroyed));
            // For each tab holder, its tab activities must match the map in tag order.
            foreach (var (tabHolder, tabTypes) in tabs)
            {
                // Single requires exactly one opened screen of the holder's type. The cast to
                // MvxTabActivity gives access to the local activity manager that runs its tabs.
                var manager = ((Cirrious.MvvmCross.Droid.Views.MvxTabActivity)opened.Single(a => a.GetType() == tabHolder)).LocalActivityManager;
                // The null-conditional turns a missing tab into null, so the test fails in the
                // comparison instead of throwing.
                Assert.Equal(tabTypes, tabTypes.Select((t, i) => manager.GetActivity("child" + (i + 1))?.GetType()));
            }

            // Back through every screen: each is finished and destroyed, with its tabs.
            foreach (var activity in opened.Skip(4).Reverse())
            {
                // Finishing from the newest screen down is the order in which back presses would
                // close them.
                activity.Finish();
                // Destruction happens through queued main-thread work, so the loop runs until idle
                // before checking.
                global::Android.App.ActivityHost.RunUntilIdle();
                // The type name is the failure message, so it names the screen that stayed alive.
                Assert.True(activity.IsDestroyed, activity.GetType().Name);
                // For a tab holder, each child "child1" to "childN" must be destroyed along with
                // it. N is read from the tabs map, which lists every tab holder.
                if (activity is Cirrious.MvvmCross.Droid.Views.MvxTabActivity tabActivity)
                    Assert.All(Enumerable.Range(1, tabs[activity.GetType()].Length), i => Assert.True(tabActivity.LocalActivityManager.GetActivity("child" + i).IsDestroyed));
            }
            // With all 16 screens finished and the wizard gone earlier, nothing is left on the
            // back stack.
            Assert.Empty(global::Android.App.ActivityHost.BackStack);
        }

        /// <summary>
        /// Adds a goal after the dashboard has already loaded. It then leaves the main screen and
        /// comes back, and checks which tiles were bound again and that the new goal is shown.
        /// </summary>
        [Fact]
        public void TheDashboardReloadsItsWidgetTilesWhenTheMainScreenComesBack()
        {
            // Keeps the main view model so its DashboardViewModel can be read after the round
            // trip.
            var main = _app.StartWithTeam();
            // The player and the finished match are written after the start, so only a reload can
            // show them.
            var player = TestData.Player("Eva", 9);
            var db = DatabaseHelper.Instance.Connection;
            var match = new Match { MatchStatus = MatchStatus.Finished, Scheduled = DateTime.Now.AddDays(-1) };
            db.Insert(match);
            // The goal is linked to the player through SecondaryEventId.
            db.Insert(new MatchEvent { MatchId = match.Id, SecondaryEventId = player.Id, Type = MatchEventType.GoalAhead, PayLoad = "0||Eva" });

            // Back from the settings, the dashboard tab loads its widgets again and rebinds the tiles but the feedback one.
            var dashboard = (Droid.Views.DashboardView)((Droid.Views.MainView)global::Android.App.ActivityHost.Top).LocalActivityManager.GetActivity("child1");
            // One list, shared by all tiles, that collects every data context any of them is
            // given.
            var bound = new List<object>();
            // Each tile's binding context is swapped for a recorder that starts with the current
            // data context. Only assignments made after this point are recorded.
            foreach (MvxFragment fragment in dashboard.SupportFragmentManager.Fragments)
                fragment.BindingContext = new RecordingBindingContext(fragment.DataContext, bound);
            // Tapping the first toolbar item and then pressing back returns to the main screen,
            // which resumes its dashboard tab.
            AppFixture.TapToolbarItem();
            AppFixture.Back();

            // The widgets are read after the reload, so their instances are the ones the tiles
            // should now hold.
            var widgets = main.DashboardViewModel.Widgets;
            // Distinct drops repeated bindings but keeps the order of the first one. The expected
            // list leaves out widgets[2].
            Assert.Equal(new[] { widgets[0], widgets[1], widgets[3] }, bound.Distinct());
            // The top scorers widget now lists exactly one scorer, the new player, which shows
            // that the reload read the rows added above.
            Assert.Equal("Eva", Assert.Single(((Core.TopScorersWidgetViewModel)widgets[3]).TopScorers).Name);
        }

        /// <summary>Records every data context a fragment is bound to.</summary>
        private class RecordingBindingContext : IMvxBindingContext
        {
            /// <summary>
            /// Shared with the test and with the other tiles' recorders.
            /// </summary>
            private readonly List<object> _bound;
            /// <summary>
            /// The current context; it starts with the fragment's own, which is not recorded.
            /// </summary>
            private object _dataContext;

            /// <summary>
            /// The constructor only stores the values. Nothing is added to the list until the
            /// setter runs.
            /// </summary>
            public RecordingBindingContext(object dataContext, List<object> bound)
            {
                _dataContext = dataContext;
                _bound = bound;
            }

            /// <summary>
            /// The only member through which a rebind shows up in the list.
            /// </summary>
            public object DataContext
            {
                get { return _dataContext; }
                // Every assignment is recorded, including a repeat of the same value or null.
                set
                {
                    _dataContext = value;
                    // The list is locked because List<T> is not thread-safe and several tiles add
                    // to the same list.
                    lock (_bound) _bound.Add(value);
                }
            }
        }

        /// <summary>
        /// Converts with int as the target type, no parameter and the invariant culture. The result
        /// is boxed, so the asserts compare it as an object with the drawable ids.
        /// </summary>
        private static object Convert(IMvxValueConverter converter, object value)
            => converter.Convert(value, typeof(int), null, CultureInfo.InvariantCulture);

        /// <summary>
        /// Checks each converter's drawable for a set of core values, including the cases that map
        /// to 0.
        /// </summary>
        [Fact]
        public void TheConvertersPickTheIconForEachCoreValue()
        {
            // Starts the app so its setup has run before the converters are used.
            _app.Start();
            var events = new Droid.Converters.MatchEventIconConverter();
            // Goal, corner and penalty events each get their own drawable.
            Assert.Equal(Droid.Resource.Drawable.gol, Convert(events, new MatchEvent { Type = MatchEventType.GoalAgainst }));
            Assert.Equal(Droid.Resource.Drawable.corner, Convert(events, new MatchEvent { Type = MatchEventType.CornerAhead }));
            Assert.Equal(Droid.Resource.Drawable.penalty, Convert(events, new MatchEvent { Type = MatchEventType.PenaltyAgainst }));
            // Field hockey (the configured sport) gets the hockey card and foul icons and the hfoam fallback.
            Assert.Equal(Droid.Resource.Drawable.hockeycard, Convert(events, new MatchEvent { Type = MatchEventType.RedCardAhead }));
            // A foul gets the hockey foam icon.
            Assert.Equal(Droid.Resource.Drawable.hockeyfoam, Convert(events, new MatchEvent { Type = MatchEventType.FoulAgainst }));
            // A penalty corner has no icon of its own and gets hfoam.
            Assert.Equal(Droid.Resource.Drawable.hfoam, Convert(events, new MatchEvent { Type = MatchEventType.PenaltyCornerAhead }));
            // A weather event carries "type|kelvin"; MatchActionView builds "type|" for the forecast.
            Assert.Equal(Droid.Resource.Drawable.weatherrw, Convert(events, new MatchEvent { Type = MatchEventType.Weather, PayLoad = (int)WeatherType.Rain + "|285.3" }));
            // GetWeatherImage is called directly with an empty temperature part, the form built
            // for the forecast.
            Assert.Equal(Droid.Resource.Drawable.wheatherlsd, events.GetWeatherImage(new MatchEvent { PayLoad = (int)WeatherType.Clear + "|" }));
            // In the event converter, Mist has no image and gives 0.
            Assert.Equal(0, events.GetWeatherImage(new MatchEvent { PayLoad = (int)WeatherType.Mist + "|" }));

            // The weather converter takes a WeatherType value directly instead of an event.
            var weather = new Droid.Converters.WeatherIconConverter();
            Assert.Equal(Droid.Resource.Drawable.sunny, Convert(weather, WeatherType.Clear));
            // Mist gives fog here, unlike the event converter's 0 above.
            Assert.Equal(Droid.Resource.Drawable.fog, Convert(weather, WeatherType.Mist));
            // Snow has no icon in this converter and gives 0.
            Assert.Equal(0, Convert(weather, WeatherType.Snow));

            // The plain and white match icon converters are checked side by side.
            var matchIcon = new Droid.Converters.MatchIconConverter();
            var whiteMatchIcon = new Droid.Converters.MatchIconWhiteConverter();
            // Competition gets the outlined ball, Cup gets the filled white ball from the white
            // converter, and Friendly gets the plain ball.
            Assert.Equal(Droid.Resource.Drawable.ball_img_outlined, Convert(matchIcon, MatchType.Competition));
            Assert.Equal(Droid.Resource.Drawable.ball_img_filled_white, Convert(whiteMatchIcon, MatchType.Cup));
            Assert.Equal(Droid.Resource.Drawable.ball_img, Convert(matchIcon, MatchType.Friendly));

            // One status icon for each MatchPlayerStatus value.
            var status = new Droid.Converters.PlayerStatusIconConverter();
            // The expected values are boxed into object[] so they compare by value with the
            // converter's boxed results, in the same order as the four statuses.
            Assert.Equal(
                new object[] { Droid.Resource.Drawable.circle_on, Droid.Resource.Drawable.circle_off, Droid.Resource.Drawable.circle_injured, Droid.Resource.Drawable.circle_suspended },
                new[] { MatchPlayerStatus.Base, MatchPlayerStatus.Sub, MatchPlayerStatus.Injured, MatchPlayerStatus.NotPresent }.Select(s => Convert(status, s)));
        }

        /// <summary>
        /// Opens the top scorers chart's details from its statistics widget and moves the spinner
        /// through its positions. It checks the match type the view model takes at each step and
        /// that the chart ends up loaded.
        /// </summary>
        [Fact]
        public void TheStatisticsMatchTypeSpinnerPicksTheMatchTypesTheViewModelOffers()
        {
            // Needs the main view model's statistics widgets.
            var main = _app.StartWithTeam();

            // The top scorers chart's details, opened from its statistics widget.
            var widget = main.StatisticsViewModel.Widgets.Cast<Vm.Statistics.Widgets.StatisticsWidgetViewModel>().First(w => w.StatisticsType == Core.Models.Statistics.StatisticsType.TopScorers);
            // The details screen is opened the same way the widget opens it.
            widget.GoToDetails();
            global::Android.App.ActivityHost.RunUntilIdle();
            // IsType fails unless the details view is on top, and it returns the typed view.
            var details = Assert.IsType<Droid.Views.Statistics.StatisticsDetailsView>(global::Android.App.ActivityHost.Top);
            var viewModel = (Vm.Statistics.StatisticsDetailsViewModel)details.ViewModel;
            // The spinner comes from the details view's layout and is looked up by id.
            var spinner = details.FindViewById<Cirrious.MvvmCross.Binding.Droid.Views.MvxSpinner>(Droid.Resource.Id.spinner);

            // Nullable because "all" is the null match type.
            var picked = new List<MatchType?>();
            // Position 0 comes last, so the test ends on "all" after the three others.
            foreach (var position in new[] { 1, 2, 3, 0 })
            {
                // MatchType is read right after each selection, before the main thread runs, so
                // the selection must reach the view model at once.
                spinner.SetSelection(position);
                picked.Add(viewModel.MatchType);
            }
            // The queued main-thread work runs to idle before the chart and loading-layout checks
            // below.
            global::Android.App.ActivityHost.RunUntilIdle();

            Assert.Equal(new[] { viewModel.AllText, viewModel.CompetitionText, viewModel.FriendlyText }, viewModel.MatchTypeOptions);
            // Traced: position 1 gives Competition, 2 gives Friendly, 3 gives Cup, and 0 gives
            // null.
            Assert.Equal(new MatchType?[] { MatchType.Competition, MatchType.Friendly, MatchType.Cup, null }, picked);
            // After the reload, the plot has a model with a default X axis.
            Assert.NotNull(details.FindViewById<OxyPlot.Xamarin.Android.PlotView>(Droid.Resource.Id.plotView).Model.DefaultXAxis);
            // The loading layout is hidden once the load has finished.
            Assert.Equal(global::Android.Views.ViewStates.Gone, details.FindViewById(Droid.Resource.Id.LoadingLayout).Visibility);
        }
    }
}
