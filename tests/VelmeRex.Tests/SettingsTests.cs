using System;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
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
        private readonly AppFixture _app;

        public SettingsTests(AppFixture app) { _app = app; }

        /// <summary>A saved team, the app started, and the toolbar's settings item tapped (MainView).</summary>
        private SettingsDetailViewModel OpenSettings(Team team)
        {
            AppFixture.EmptyDatabase();
            DatabaseHelper.Instance.Connection.Insert(team);
            var main = (MainViewModel)_app.Start();
            main.NavigateToSettingsView(false);
            return Assert.IsType<SettingsViewModel>(_app.Shown.Single()).SettingsDetailViewModel;
        }

        /// <summary>The async void tools go on on another thread; wait for the alert that ends them.</summary>
        private static RecordingUserDialogs.AlertRecord WaitForAlert()
        {
            RecordingUserDialogs.AlertRecord alert = null;
            AppFixture.WaitFor(() => { lock (RecordingUserDialogs.Shown) return (alert = RecordingUserDialogs.Shown.OfType<RecordingUserDialogs.AlertRecord>().FirstOrDefault()) != null; });
            return alert;
        }

        private static int Count<T>() where T : class, new() => DatabaseHelper.Instance.Connection.Table<T>().Count();

        [Fact]
        public async Task CoachChangesTheTeamSettings()
        {
            var details = OpenSettings(new Team { Name = "Hurricanes", NrOfPlayers = 11, DefaultHalfDurationInSeconds = 2100, TemperatureUnit = TemperatureUnit.Celcius });
            global::Android.Support.Design.Widget.Snackbar.Shown.Clear();

            // The team row: SettingsDetailsFragment.LoadSection(0).
            details.SectionIndex = 0;
            await details.LoadData();
            Assert.Equal("Hurricanes", details.Team.Name);
            Assert.Equal("35 minutes", details.HalfDurationValue);
            Assert.Equal("Celcius", details.ForecastValueText);

            // The spinners: number of players, half length (minutes * 60), temperature; the name field.
            details.Team.NrOfPlayers = details.NrOfPlayerValues[2];
            details.Team.DefaultHalfDurationInSeconds = details.HalfDurationValues[0] * 60;
            details.Team.TemperatureUnit = TemperatureUnit.Fahrenheit;
            details.Team.Name = " Storm ";
            details.SaveData();

            var saved = DatabaseHelper.Instance.Connection.Table<Team>().Single();
            Assert.Equal(("Storm", 7, 45 * 60, TemperatureUnit.Fahrenheit), (saved.Name, saved.NrOfPlayers, saved.DefaultHalfDurationInSeconds, saved.TemperatureUnit));
            Assert.Equal(TemperatureUnit.Fahrenheit, Session.Instance.TemperatureUnit);
            Assert.Equal("Storm", Session.Instance.TeamName);
            Assert.Equal("<b>Saved</b>\n<br /><i>Your settings have been saved.</i>", global::Android.Support.Design.Widget.Snackbar.Shown.Single());
        }

        [Fact]
        public void TesterFillsTheDatabaseWithDummyDataThenWipesIt()
        {
            var details = OpenSettings(new Team { Name = "Hurricanes", NrOfPlayers = 11, DefaultHalfDurationInSeconds = 2100 });

            RecordingUserDialogs.Answers.Enqueue(true);
            details.FillDatabaseWithDummyData();
            Assert.Equal("Database filled", WaitForAlert().Title);
            Assert.Equal(12, Count<Player>());
            Assert.Equal(4, Count<Opponent>());
            var matches = DatabaseHelper.Instance.Connection.Table<Match>().ToList();
            Assert.Equal(4, matches.Count(m => m.MatchStatus == MatchStatus.Planned && m.Scheduled > DateTime.Now));
            Assert.Equal(4, matches.Count(m => m.MatchStatus == MatchStatus.Finished && m.Scheduled < DateTime.Now));
            Assert.Equal(29, Count<MatchEvent>());
            Assert.Equal(8, Count<Note>());

            RecordingUserDialogs.Shown.Clear();
            RecordingUserDialogs.Answers.Enqueue(true);
            details.WipeDatabase();
            WaitForAlert();
            Assert.Equal(0, Count<Team>() + Count<Player>() + Count<Opponent>() + Count<Match>() + Count<MatchPlayer>() + Count<MatchEvent>() + Count<Note>());
            Assert.IsType<FirstRunStep1ViewModel>(_app.Start());
        }

        [Fact]
        public async Task ATeamWithoutANameIsSavedUnderTheFallbackNameAndFahrenheitLoadsAsSuch()
        {
            var details = OpenSettings(new Team { Name = "", NrOfPlayers = 9, DefaultHalfDurationInSeconds = 1500, TemperatureUnit = TemperatureUnit.Fahrenheit });

            details.SectionIndex = 0;
            await details.LoadData();
            Assert.Equal(("Fahrenheit", "25 minutes"), (details.ForecastValueText, details.HalfDurationValue));

            details.SaveData();
            Assert.Equal("My team", DatabaseHelper.Instance.Connection.Table<Team>().Single().Name);
            Assert.Equal("My team", Session.Instance.TeamName);
        }

        [Fact]
        public void FillingAsksFirstThenReplacesWhatWasThereAndEachCardNamesItsPlayer()
        {
            var details = OpenSettings(new Team { Name = "Hurricanes", NrOfPlayers = 11, DefaultHalfDurationInSeconds = 2100 });
            DatabaseHelper.Instance.Connection.Insert(new Player { Name = "Zoe", Number = 1 });
            DatabaseHelper.Instance.Connection.Insert(new MatchEvent { MatchId = 1, Type = MatchEventType.GoalAhead, PayLoad = "0|1|Zoe" });
            DatabaseHelper.Instance.Connection.Insert(new Note { MatchId = 1, Text = "Own note" });
            DatabaseHelper.Instance.Connection.Insert(new LinedUpPlayer { MatchId = 5 });

            details.FillDatabaseWithDummyData();
            Assert.Equal("Zoe", DatabaseHelper.Instance.Connection.Table<Player>().Single().Name);

            RecordingUserDialogs.Answers.Enqueue(true);
            details.FillDatabaseWithDummyData();
            WaitForAlert();
            Assert.DoesNotContain("Zoe", DatabaseHelper.Instance.Connection.Table<Player>().ToList().Select(p => p.Name));
            Assert.Equal(9, DatabaseHelper.Instance.Connection.Table<MatchEvent>().Count(e => e.MatchId == 1));
            Assert.DoesNotContain("Own note", DatabaseHelper.Instance.Connection.Table<Note>().ToList().Select(n => n.Text));
            Assert.Equal(0, Count<LinedUpPlayer>());
            var cards = DatabaseHelper.Instance.Connection.Table<MatchEvent>().ToList()
                .Where(e => e.Type == MatchEventType.GreenCardAhead || e.Type == MatchEventType.YellowCardAhead || e.Type == MatchEventType.RedCardAhead).ToList();
            Assert.Equal(4, cards.Count);
            Assert.All(cards, card => Assert.Equal(card.Minute + "' " + DatabaseHelper.Instance.Connection.Get<Player>(card.SecondaryEventId).Name,
                VelmeRex.Core.Converters.MatchEventConverter.Instance.FormattedCardDescription(card)));
        }
    }
}
