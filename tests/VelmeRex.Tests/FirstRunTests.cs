/*
 * Walks the four-step first-run wizard through its view models and Android layouts. Each test
 * empties the database, resets the session's setup container and starts the app on step one. It
 * then sets fields or taps layouts, and runs each step's GoToNextStepCommand on the main thread.
 * Answers for the pickers are queued in RecordingUserDialogs before the tap that opens them.
 * Outcomes are read back from the single stored Team row, the tracker hits, the session and the
 * activity back stack.
 */
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Acr.UserDialogs;
using Android.App;
using Android.Gms.Analytics;
using Cirrious.CrossCore;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels;
using VelmeRex.Core.ViewModels.FirstRun;
using Xunit;

namespace VelmeRex.Tests
{
    [Collection("App")]
    public class FirstRunTests
    {
        private readonly AppFixture _app;

        public FirstRunTests(AppFixture app) { _app = app; }

        [Fact]
        public void WizardSavesTheTeamAndShowsTheMainScreen()
        {
            // The expectations, including the Fahrenheit unit, are written for en-US. The previous
            // culture is restored in finally, even when an assertion fails, so later tests in the
            // collection keep theirs.
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            try
            {
                StartWizard();
                Next(((FirstRunStep1ViewModel)_app.Top).GoToNextStepCommand);

                var step2 = _app.Last<FirstRunStep2ViewModel>();
                step2.TeamName = "Tigers";
                step2.TeamCity = "Utrecht";
                step2.TeamCountry = "Netherlands";
                Next(step2.GoToNextStepCommand);

                var step3 = _app.Last<FirstRunStep3ViewModel>();
                // The queued value is what the next picker returns. Option index 1 is expected to
                // store 9 players, where the untouched default at index 0 stores 11 (see the last
                // test).
                RecordingUserDialogs.Answers.Enqueue(step3.NrOfPlayersOptions[1]);
                AppFixture.Tap(VelmeRex.Android.Resource.Id.UsageDataLayout);
                Next(step3.GoToNextStepCommand);

                var step4 = _app.Last<FirstRunStep4ViewModel>();
                // Option index 2 is expected to store 35 × 60 = 2100 seconds per half; the
                // untouched index 0 stores 45 × 60 = 2700.
                RecordingUserDialogs.Answers.Enqueue(step4.HalfDurationOptions[2]);
                AppFixture.Tap(VelmeRex.Android.Resource.Id.ConsentLayout);
                Next(step4.GoToNextStepCommand);

                // Assert.Single also proves the wizard inserted exactly one team into the emptied
                // database.
                var team = Assert.Single(DatabaseHelper.Instance.Connection.Table<Team>().ToList());
                Assert.Equal(("Tigers", "Utrecht", "Netherlands", 9, 35 * 60, TemperatureUnit.Fahrenheit),
                    (team.Name, team.City, team.Country, team.NrOfPlayers, team.DefaultHalfDurationInSeconds, team.TemperatureUnit));
                // Tracker.Hits is cleared in StartWizard, so the FirstRunComplete event must come
                // from this run.
                Assert.Contains(Tracker.Hits, h => h["&t"] == "event" && h["&ea"] == "FirstRunComplete");
                Assert.IsType<MainViewModel>(_app.Top);
                // A single back-stack entry means the wizard's screens no longer sit under the
                // main screen.
                Assert.Single(ActivityHost.BackStack);
                Assert.Equal("Tigers", Session.Instance.TeamName);
                Assert.Equal(TemperatureUnit.Fahrenheit, Session.Instance.TemperatureUnit);
            }
            finally
            {
                // The original culture is put back here whatever happened in the try block.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void AnEmptyTeamNameShowsTheErrorAndStaysOnStep2()
        {
            StartWizard();
            Next(((FirstRunStep1ViewModel)_app.Top).GoToNextStepCommand);
            var step2 = _app.Last<FirstRunStep2ViewModel>();
            step2.TeamCity = "Utrecht";

            Next(step2.GoToNextStepCommand);

            // The alert must be the only dialog recorded. Its message is compared with the text
            // service's localized string rather than with literal English.
            var alert = Assert.IsType<RecordingUserDialogs.AlertRecord>(Assert.Single(RecordingUserDialogs.Shown));
            Assert.Equal(Mvx.Resolve<ITextService>().GetLocalizedText("FirstRunStep2Error"), alert.Message);
            // The last shown view model is still step two and the top activity is its view, so the
            // rejected step navigated nowhere.
            Assert.Same(step2, _app.Shown.Last());
            Assert.IsType<VelmeRex.Android.Views.FirstRun.FirstRunStep2View>(ActivityHost.Top);
            // CityName stays null although TeamCity was set, so a rejected step copies nothing
            // into the setup container.
            Assert.Null(Session.Instance.InitialSetupContainer.CityName);
        }

        [Fact]
        public void UntouchedChoicesSaveElevenPlayersAndTheLongestHalf()
        {
            StartWizard();
            Next(((FirstRunStep1ViewModel)_app.Top).GoToNextStepCommand);
            var step2 = _app.Last<FirstRunStep2ViewModel>();
            step2.TeamName = "Tigers";
            Next(step2.GoToNextStepCommand);
            var step3 = _app.Last<FirstRunStep3ViewModel>();
            // Nothing is enqueued or tapped on steps three and four; the first option of each list
            // is expected to be preselected.
            Assert.Equal(step3.NrOfPlayersOptions[0], step3.SelectedNumberOfPlayersText);
            Next(step3.GoToNextStepCommand);
            var step4 = _app.Last<FirstRunStep4ViewModel>();
            Assert.Equal(step4.HalfDurationOptions[0], step4.SelectedDurationText);

            Next(step4.GoToNextStepCommand);

            var team = Assert.Single(DatabaseHelper.Instance.Connection.Table<Team>().ToList());
            // 11 players and 45 × 60 = 2700 seconds are what index 0 of each option list stores.
            Assert.Equal((11, 45 * 60), (team.NrOfPlayers, team.DefaultHalfDurationInSeconds));
        }

        /// <summary>The Next button: its layout binding executes the step's GoToNextStepCommand.</summary>
        private static void Next(ICommand goToNextStep) => AppFixture.OnMainThread(() => goToNextStep.Execute(null));

        /// <summary>An empty database and a session as a new process has it; starts the app.</summary>
        private void StartWizard()
        {
            // Session.Instance outlives each test, so every field the wizard fills is reset here.
            // Otherwise values from an earlier wizard run could leak into this one's assertions.
            AppFixture.EmptyDatabase();
            lock (Tracker.Hits) Tracker.Hits.Clear();
            var setup = Session.Instance.InitialSetupContainer;
            setup.TeamName = setup.CityName = setup.CountryName = null;
            setup.NrOfPlayers = setup.HalfDuration = 0;
            Session.Instance.TeamName = null;
            // Celcius is set so that the first test's Fahrenheit result must come from this wizard
            // run.
            Session.Instance.TemperatureUnit = TemperatureUnit.Celcius;

            // With no team in the emptied database, starting the app is expected to land on step
            // one.
            Assert.IsType<FirstRunStep1ViewModel>(_app.Start());
        }
    }
}
