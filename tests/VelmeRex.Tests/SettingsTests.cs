/*
 * Drives the settings screen end to end through AppFixture. Each test empties the database, saves
 * one team, starts the app on the main screen and taps the toolbar's settings item. It then works
 * the screen's rows, spinners and buttons and checks the database, the Session singleton and the
 * recorded dialogs, snackbars and app launches. The tests share AppFixture through the "App"
 * collection, so they run one after another against the same database and activity host. Each test
 * therefore resets what it reads before acting: the database, the snackbar list, the other-app
 * list and the dialog records.
 */
using System;
using System.Linq;
using Acr.UserDialogs;
using Android.App;
using Android.Widget;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using VelmeRex.Core.ViewModels;
using VelmeRex.Core.ViewModels.FirstRun;
using VelmeRex.Core.ViewModels.Settings;
using Xunit;

namespace VelmeRex.Tests
{
    /// <summary>The settings screen (SettingsView with SettingsMainFragment and SettingsDetailsFragment).</summary>
    [Collection("App")]
    public class SettingsTests
    {
        /// <summary>
        /// Shared app host that xUnit passes in from the "App" collection fixture.
        /// </summary>
        private readonly AppFixture _app;

        public SettingsTests(AppFixture app) { _app = app; }

        /// <summary>A saved team, the app started, and the settings item on MainView's toolbar tapped.</summary>
        private SettingsDetailViewModel OpenSettings(Team team)
        {
            // The database is emptied first so the inserted team is the only row, which the later
            // Single() calls on the Team table rely on.
            AppFixture.EmptyDatabase();
            DatabaseHelper.Instance.Connection.Insert(team);
            // Start is expected to reach the main screen only because a team row now exists.
            Assert.IsType<MainViewModel>(_app.Start());
            AppFixture.TapToolbarItem();
            // Exactly one view model is expected to be shown after the tap, and its details view
            // model is what the tests drive.
            return Assert.IsType<SettingsViewModel>(_app.Shown.Single()).SettingsDetailViewModel;
        }

        /// <summary>
        /// Looks the spinner up on whichever activity is on top, so the result is only meaningful
        /// while the settings screen is shown.
        /// </summary>
        private static Spinner Spinner(int id) => ActivityHost.Top.FindViewById<Spinner>(id);

        /// <summary>
        /// Fails unless exactly one alert record exists, so callers clear
        /// RecordingUserDialogs.Shown between two alerts; confirm records are not counted here.
        /// </summary>
        private static RecordingUserDialogs.AlertRecord Alert() => RecordingUserDialogs.Shown.OfType<RecordingUserDialogs.AlertRecord>().Single();

        private static int Count<T>() where T : class, new() => DatabaseHelper.Instance.Connection.Table<T>().Count();

        [Fact]
        public void CoachChangesTheTeamSettings()
        {
            var details = OpenSettings(new Team { Name = "Hurricanes", NrOfPlayers = 11, DefaultHalfDurationInSeconds = 2100, TemperatureUnit = TemperatureUnit.Celcius });
            // Cleared so that the Single() check after saving sees only the save confirmation.
            global::Android.Support.Design.Widget.Snackbar.Shown.Clear();

            // The team row: SettingsDetailsFragment.LoadSection(0).
            AppFixture.Tap(VelmeRex.Android.Resource.Id.SettingsPerformanceLayout);
            // The stored 2100 seconds load as 35 minutes (2100 / 60).
            Assert.Equal("Hurricanes", details.Team.Name);
            Assert.Equal("35 minutes", details.HalfDurationValue);
            Assert.Equal("Celcius", details.ForecastValueText);

            // The spinners: number of players, half length (minutes * 60), temperature; the name field (its binding).
            Spinner(VelmeRex.Android.Resource.Id.settingsDetailsMatchSpinner).SetSelection(2);
            Spinner(VelmeRex.Android.Resource.Id.settingsDetailsHalfDurationSpinner).SetSelection(0);
            Spinner(VelmeRex.Android.Resource.Id.settingsDetailsTemperatureSpinner).SetSelection(1);
            // The surrounding spaces are expected to be trimmed on save.
            details.Team.Name = " Storm ";
            AppFixture.Tap(VelmeRex.Android.Resource.Id.settingsDetailsSave);

            var saved = DatabaseHelper.Instance.Connection.Table<Team>().Single();
            Assert.Equal(("Storm", 7, 45 * 60, TemperatureUnit.Fahrenheit), (saved.Name, saved.NrOfPlayers, saved.DefaultHalfDurationInSeconds, saved.TemperatureUnit));
            // Saving updates the session as well as the database row.
            Assert.Equal(TemperatureUnit.Fahrenheit, Session.Instance.TemperatureUnit);
            Assert.Equal("Storm", Session.Instance.TeamName);
            Assert.Equal("<b>Saved</b>\n<br /><i>Your settings have been saved.</i>", global::Android.Support.Design.Widget.Snackbar.Shown.Single());

            // The info row, then its website row: the browser opens the site.
            lock (ActivityHost.OtherApps) ActivityHost.OtherApps.Clear();
            // The other-app list was cleared just before, so Assert.Single sees only the launch
            // caused by these taps.
            AppFixture.Tap(VelmeRex.Android.Resource.Id.SettingsAlertsLayout);
            AppFixture.Tap(VelmeRex.Android.Resource.Id.settingsDetailsWebsiteLayout);
            var browser = Assert.Single(ActivityHost.OtherApps);
            // The launch is expected to go to the browser, with the team's site address as the
            // intent data.
            Assert.Equal(("browser", "http://www.teamstats.example"), (browser.App, browser.Intent.Data.ToString()));
        }

        [Fact]
        public void TesterFillsTheDatabaseWithDummyDataThenWipesIt()
        {
            OpenSettings(new Team { Name = "Hurricanes", NrOfPlayers = 11, DefaultHalfDurationInSeconds = 2100 });

            // The queued true accepts the confirmation that filling asks for first.
            RecordingUserDialogs.Answers.Enqueue(true);
            AppFixture.Tap(VelmeRex.Android.Resource.Id.settingsDetailsBtnFillDb);
            Assert.Equal("Database filled", Alert().Title);
            // The fill is expected to create 12 players, 4 opponents, 4 planned matches in the
            // future, 4 finished matches in the past, 29 match events and 8 notes.
            Assert.Equal(12, Count<Player>());
            Assert.Equal(4, Count<Opponent>());
            var matches = DatabaseHelper.Instance.Connection.Table<Match>().ToList();
            Assert.Equal(4, matches.Count(m => m.MatchStatus == MatchStatus.Planned && m.Scheduled > DateTime.Now));
            Assert.Equal(4, matches.Count(m => m.MatchStatus == MatchStatus.Finished && m.Scheduled < DateTime.Now));
            Assert.Equal(29, Count<MatchEvent>());
            Assert.Equal(8, Count<Note>());

            // Clearing the records lets the Alert() call below find the single alert shown after
            // the wipe.
            RecordingUserDialogs.Shown.Clear();
            RecordingUserDialogs.Answers.Enqueue(true);
            AppFixture.Tap(VelmeRex.Android.Resource.Id.settingsDetailsBtnDBWipe);
            Alert();
            // The wipe is expected to leave all seven tables empty, the team included.
            Assert.Equal(0, Count<Team>() + Count<Player>() + Count<Opponent>() + Count<Match>() + Count<MatchPlayer>() + Count<MatchEvent>() + Count<Note>());
            // With no team left, a fresh start goes to the first step of the first-run wizard.
            Assert.IsType<FirstRunStep1ViewModel>(_app.Start());
        }

        [Fact]
        public void ATeamWithoutANameIsSavedUnderTheFallbackNameAndFahrenheitLoadsAsSuch()
        {
            // An empty name, Fahrenheit, and 1500 seconds, which load as 25 minutes.
            var details = OpenSettings(new Team { Name = "", NrOfPlayers = 9, DefaultHalfDurationInSeconds = 1500, TemperatureUnit = TemperatureUnit.Fahrenheit });

            AppFixture.Tap(VelmeRex.Android.Resource.Id.SettingsPerformanceLayout);
            Assert.Equal(("Fahrenheit", "25 minutes"), (details.ForecastValueText, details.HalfDurationValue));
            // Fahrenheit sits at position 1 of the temperature spinner, the same position the
            // first test picks to save Fahrenheit.
            Assert.Equal(1, Spinner(VelmeRex.Android.Resource.Id.settingsDetailsTemperatureSpinner).SelectedItemPosition);

            AppFixture.Tap(VelmeRex.Android.Resource.Id.settingsDetailsSave);
            // The empty name is saved as the fallback name in both the row and the session.
            Assert.Equal("My team", DatabaseHelper.Instance.Connection.Table<Team>().Single().Name);
            Assert.Equal("My team", Session.Instance.TeamName);
        }

        [Fact]
        public void LeavingTheSettingsWhileTheTeamRowLoadsClosesThemQuietly()
        {
            OpenSettings(new Team { Name = "Hurricanes", NrOfPlayers = 11, DefaultHalfDurationInSeconds = 2100 });
            // The activity is kept so that its state can be checked after it has closed.
            var settings = ActivityHost.Top;
            // The team row is tapped and the settings left (back to the list, back again) before its team has loaded.
            AppFixture.OnMainThread(() =>
            {
                // All three steps run in one main-thread action, so both back presses happen
                // before the team row's loading can finish. The test passes if the activity ends
                // destroyed without an exception.
                settings.FindViewById(VelmeRex.Android.Resource.Id.SettingsPerformanceLayout).PerformClick();
                settings.OnBackPressed();
                settings.OnBackPressed();
            });
            Assert.True(settings.IsDestroyed);
        }

        [Fact]
        public void FillingAsksFirstThenReplacesWhatWasThereAndEachCardNamesItsPlayer()
        {
            OpenSettings(new Team { Name = "Hurricanes", NrOfPlayers = 11, DefaultHalfDurationInSeconds = 2100 });
            // Existing rows that the accepted fill is expected to remove or replace: a player, a
            // goal and a note on match 1, and a lined-up player on match 5.
            DatabaseHelper.Instance.Connection.Insert(new Player { Name = "Zoe", Number = 1 });
            DatabaseHelper.Instance.Connection.Insert(new MatchEvent { MatchId = 1, Type = MatchEventType.GoalAhead, PayLoad = "0|1|Zoe" });
            DatabaseHelper.Instance.Connection.Insert(new Note { MatchId = 1, Text = "Own note" });
            DatabaseHelper.Instance.Connection.Insert(new LinedUpPlayer { MatchId = 5 });

            // No answer is queued here, and the test expects no fill: the earlier player is still
            // the only one.
            AppFixture.Tap(VelmeRex.Android.Resource.Id.settingsDetailsBtnFillDb);
            Assert.Equal("Zoe", DatabaseHelper.Instance.Connection.Table<Player>().Single().Name);

            RecordingUserDialogs.Answers.Enqueue(true);
            AppFixture.Tap(VelmeRex.Android.Resource.Id.settingsDetailsBtnFillDb);
            Alert();
            Assert.DoesNotContain("Zoe", DatabaseHelper.Instance.Connection.Table<Player>().ToList().Select(p => p.Name));
            // After the accepted fill, match 1 is expected to hold exactly 9 events.
            Assert.Equal(9, DatabaseHelper.Instance.Connection.Table<MatchEvent>().Count(e => e.MatchId == 1));
            Assert.DoesNotContain("Own note", DatabaseHelper.Instance.Connection.Table<Note>().ToList().Select(n => n.Text));
            Assert.Equal(0, Count<LinedUpPlayer>());
            var cards = DatabaseHelper.Instance.Connection.Table<MatchEvent>().ToList()
                .Where(e => e.Type == MatchEventType.GreenCardAhead || e.Type == MatchEventType.YellowCardAhead || e.Type == MatchEventType.RedCardAhead).ToList();
            Assert.Equal(4, cards.Count);
            // Each card's description is expected to be its minute, an apostrophe and a space,
            // then the name of the player whose id is in SecondaryEventId. For example, minute 20
            // gives "20' " followed by that name.
            Assert.All(cards, card => Assert.Equal(card.Minute + "' " + DatabaseHelper.Instance.Connection.Get<Player>(card.SecondaryEventId).Name,
                VelmeRex.Core.Converters.MatchEventConverter.Instance.FormattedCardDescription(card)));
        }
    }
}
