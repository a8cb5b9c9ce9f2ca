/*
 * Drives the hub screen for one match, which shows four steps (player list, preparation, play,
 * results), each with a label, an enabled flag and a completed flag. The constructor resolves its
 * services, fills the localized labels, builds the four step commands and reports the view.
 * InitFromBundle then reads the match id, and LoadData fetches the match and derives the
 * description and the step flags from its status and progress. Each step command opens its step
 * screen only when that step is enabled, passing the match id as text. GetWeather is a separate
 * async call that needs Match already loaded and fills Weather and FormattedWeather from a
 * forecast.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Cirrious.CrossCore;
using Cirrious.CrossCore.UI;
using Cirrious.MvvmCross.ViewModels;
using VelmeRex.Core.Converters;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.MatchPlayService;
using VelmeRex.Core.Services.MatchService;
using VelmeRex.Core.Services.NativeResolver;
using VelmeRex.Core.Services.TeamService;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.Services.Weather;
using VelmeRex.Core.ViewModels.Base;
using VelmeRex.Core.ViewModels.Matches.PlayedMatch;

namespace VelmeRex.Core.ViewModels.Matches.PlayMatch
{
    /// <summary>
    /// Pushed onto the stack of the match-action section, as its presentation attribute says. One
    /// instance serves one match, which LoadData sets.
    /// </summary>
    [RequestedPresentation(Section = Section.MatchAction, PresentationType = PresentationType.Stack)]
    public class MatchActionViewModel : BaseViewModel
    {
        /// <summary>
        /// Resolved once in the constructor from the Mvx container, so these services must be
        /// registered before this view model is created.
        /// </summary>
        private readonly IMatchPlayService _matchPlayService;
        private readonly IMatchService _matchService;
        private readonly ITextService _textService;

        #region "fields"

        /// <summary>
        /// Per-step state. Enabled decides whether the step's command navigates, completed marks
        /// progress, and text is the label that LoadText sets.
        /// </summary>
        private bool _matchFaseOneEnabled;
        private bool _matchFaseTwoEnabled;
        private bool _matchFaseThreeEnabled;
        private bool _matchFaseFourEnabled;
        private bool _matchFaseOneCompleted;
        private bool _matchFaseTwoCompleted;
        private bool _matchFaseThreeCompleted;
        private bool _matchFaseFourCompleted;
        private string _matchFaseOneText;
        private string _matchFaseTwoText;
        private string _matchFaseThreeText;
        private string _matchFaseFourText;
        /// <summary>
        /// Null until LoadData runs. The commands read its Id, and GetWeather reads its schedule,
        /// venue and opponent.
        /// </summary>
        private VelmeRex.Core.Models.Match _match;
        private MvxCommand _stepOneCommand;
        private MvxCommand _stepTwoCommand;
        private MvxCommand _stepThreeCommand;
        private MvxCommand _stepFourCommand;
        private Weather _weather;
        private string _formattedWeather;
        private string _matchDescription;

        #endregion

        /// <summary>
        /// Loads no match. Every step flag keeps its default false until InitFromBundle supplies an
        /// id and LoadData runs, so each command returns early before then.
        /// </summary>
        public MatchActionViewModel()
        {
            _textService = Mvx.Resolve<ITextService>();
            _matchService = Mvx.Resolve<IMatchService>();
            _matchPlayService = Mvx.Resolve<IMatchPlayService>();

            LoadText();

            StepOneCommand = new MvxCommand(OnStepOneCommand);
            StepTwoCommand = new MvxCommand(OnStepTwoCommand);
            StepThreeCommand = new MvxCommand(OnStepThree);
            StepFourCommand = new MvxCommand(OnStepFour);

            TrackView();
        }

        #region "properties"

        public bool MatchFaseOneEnabled
        {
            get { return _matchFaseOneEnabled; }
            set
            {
                // Every setter in this region follows this pattern: it returns when the value is
                // unchanged, so bindings get a PropertyChanged event only on a real change.
                if (_matchFaseOneEnabled == value)
                {
                    return;
                }

                _matchFaseOneEnabled = value;
                RaisePropertyChanged(() => MatchFaseOneEnabled);
            }
        }

        public bool MatchFaseTwoEnabled
        {
            get { return _matchFaseTwoEnabled; }
            set
            {
                if (_matchFaseTwoEnabled == value)
                {
                    return;
                }

                _matchFaseTwoEnabled = value;
                RaisePropertyChanged(() => MatchFaseTwoEnabled);
            }
        }

        public bool MatchFaseThreeEnabled
        {
            get { return _matchFaseThreeEnabled; }
            set
            {
                if (_matchFaseThreeEnabled == value)
                {
                    return;
                }

                _matchFaseThreeEnabled = value;
                RaisePropertyChanged(() => MatchFaseThreeEnabled);
            }
        }

        public bool MatchFaseFourEnabled
        {
            get { return _matchFaseFourEnabled; }
            set
            {
                if (_matchFaseFourEnabled == value)
                {
                    return;
                }

                _matchFaseFourEnabled = value;
                RaisePropertyChanged(() => MatchFaseFourEnabled);
            }
        }

        public bool MatchFaseOneCompleted
        {
            get { return _matchFaseOneCompleted; }
            set
            {
                if (_matchFaseOneCompleted == value)
                {
                    return;
                }

                _matchFaseOneCompleted = value;
                RaisePropertyChanged(() => MatchFaseOneCompleted);
            }
        }

        public bool MatchFaseTwoCompleted
        {
            get { return _matchFaseTwoCompleted; }
            set
            {
                if (_matchFaseTwoCompleted == value)
                {
                    return;
                }

                _matchFaseTwoCompleted = value;
                RaisePropertyChanged(() => MatchFaseTwoCompleted);
            }
        }

        public bool MatchFaseThreeCompleted
        {
            get { return _matchFaseThreeCompleted; }
            set
            {
                if (_matchFaseThreeCompleted == value)
                {
                    return;
                }

                _matchFaseThreeCompleted = value;
                RaisePropertyChanged(() => MatchFaseThreeCompleted);
            }
        }

        public bool MatchFaseFourCompleted
        {
            get { return _matchFaseFourCompleted; }
            set
            {
                if (_matchFaseFourCompleted == value)
                {
                    return;
                }

                _matchFaseFourCompleted = value;
                RaisePropertyChanged(() => MatchFaseFourCompleted);
            }
        }

        public string MatchFaseOneText
        {
            get { return _matchFaseOneText; }
            set
            {
                // Text properties use ordinal equality, so a label that differs only in case still
                // counts as a change and raises the event.
                if (string.Equals(_matchFaseOneText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _matchFaseOneText = value;
                RaisePropertyChanged(() => MatchFaseOneText);
            }
        }

        public string MatchFaseTwoText
        {
            get { return _matchFaseTwoText; }
            set
            {
                if (string.Equals(_matchFaseTwoText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _matchFaseTwoText = value;
                RaisePropertyChanged(() => MatchFaseTwoText);
            }
        }

        public string MatchFaseThreeText
        {
            get { return _matchFaseThreeText; }
            set
            {
                if (string.Equals(_matchFaseThreeText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _matchFaseThreeText = value;
                RaisePropertyChanged(() => MatchFaseThreeText);
            }
        }

        public string MatchFaseFourText
        {
            get { return _matchFaseFourText; }
            set
            {
                if (string.Equals(_matchFaseFourText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _matchFaseFourText = value;
                RaisePropertyChanged(() => MatchFaseFourText);
            }
        }


        public VelmeRex.Core.Models.Match Match
        {
            get { return _match; }
            set
            {
                if (_match == value)
                {
                    return;
                }

                _match = value;
                RaisePropertyChanged(() => Match);
            }
        }

        /// <summary>
        /// The step commands are built without a can-execute check, so the bound control stays
        /// active and each handler tests its step's enabled flag itself.
        /// </summary>
        public MvxCommand StepOneCommand
        {
            get { return _stepOneCommand; }
            set
            {
                if (_stepOneCommand == value)
                {
                    return;
                }

                _stepOneCommand = value;
                RaisePropertyChanged(() => StepOneCommand);
            }
        }

        public MvxCommand StepTwoCommand
        {
            get { return _stepTwoCommand; }
            set
            {
                if (_stepTwoCommand == value)
                {
                    return;
                }

                _stepTwoCommand = value;
                RaisePropertyChanged(() => StepTwoCommand);
            }
        }

        public MvxCommand StepThreeCommand
        {
            get { return _stepThreeCommand; }
            set
            {
                if (_stepThreeCommand == value)
                {
                    return;
                }

                _stepThreeCommand = value;
                RaisePropertyChanged(() => StepThreeCommand);
            }
        }

        public MvxCommand StepFourCommand
        {
            get { return _stepFourCommand; }
            set
            {
                if (_stepFourCommand == value)
                {
                    return;
                }

                _stepFourCommand = value;
                RaisePropertyChanged(() => StepFourCommand);
            }
        }

        /// <summary>
        /// Set by GetWeather. It keeps its previous value when the match is in the past.
        /// </summary>
        public Weather Weather
        {
            get { return _weather; }
            set
            {
                if (_weather == value)
                {
                    return;
                }

                _weather = value;
                RaisePropertyChanged(() => Weather);
            }
        }

        /// <summary>
        /// Display text built from Weather by MatchEventConverter. It is updated only when a
        /// forecast was returned.
        /// </summary>
        public string FormattedWeather
        {
            get { return _formattedWeather; }
            set
            {
                if (string.Equals(_formattedWeather, value, StringComparison.Ordinal))
                {
                    return;
                }

                _formattedWeather = value;
                RaisePropertyChanged(() => FormattedWeather);
            }
        }

        /// <summary>
        /// The score and outcome for a finished match, otherwise the match's formatted date.
        /// LoadData sets it.
        /// </summary>
        public string MatchDescription
        {
            get { return _matchDescription; }
            set
            {
                if (string.Equals(_matchDescription, value, StringComparison.Ordinal))
                {
                    return;
                }

                _matchDescription = value;
                RaisePropertyChanged(() => MatchDescription);
            }
        }

        #endregion

        #region "view"

        private void TrackView()
        {
            // Reports the view name "MatchAction". The player-list screen reports
            // "MatchActionStep1".
            Mvx.Resolve<INativeResolverService>().TrackView("MatchAction");
        }

        #endregion

        #region "text"

        /// <summary>
        /// Runs in the constructor before any match is known, so the title and the four step labels
        /// never depend on the match.
        /// </summary>
        private void LoadText()
        {
            Title = _textService.GetLocalizedText("Match");

            MatchFaseOneText = _textService.GetLocalizedText("PlayersList");
            MatchFaseTwoText = _textService.GetLocalizedText("PrepareMatch");
            MatchFaseThreeText = _textService.GetLocalizedText("PlayMatch");
            MatchFaseFourText = _textService.GetLocalizedText("MatchResults");
        }

        #endregion

        #region "load data"

        protected override void InitFromBundle(IMvxBundle parameters)
        {
            base.InitFromBundle(parameters);

            // Loads only when the bundle carries "id". Without it, Match stays null and every step
            // stays disabled. The id arrives as text, which the commands here create with
            // string.Empty + Id. Convert.ToInt32 throws FormatException on non-numeric text.
            if (parameters.Data.ContainsKey("id"))
            {
                LoadData(Convert.ToInt32(parameters.Data["id"]));
            }
        }

        /// <summary>
        /// Can also be called directly with an id. If the match service returns null, reading
        /// MatchStatus below throws NullReferenceException.
        /// </summary>
        public void LoadData(int matchId)
        {
            Match = _matchService.GetMatch(matchId);

            // Runs for every loaded match, finished or not, before the description and flags are
            // set.
            _matchPlayService.PreparePlayersList(Match);

            // A finished match is shown as read-only results. Anything else becomes a step-by-step
            // flow gated by the match's own progress flags.
            if (Match.MatchStatus == MatchStatus.Finished)
            {
                // The score is always written ours-first. Example: ahead 3 and against 1 gives "(3
                // - 1) " followed by the localized Win text. In a draw both counts are equal, so
                // the order makes no difference.
                int ahead = _matchService.GetGoalsAheadCountForMatch(Match);
                int against = _matchService.GetGoalsAgainstCountForMatch(Match);
                if (ahead > against)
                {
                    MatchDescription = "(" + ahead + " - " + against + ") " + _textService.GetLocalizedText("Win");
                }
                else if (against > ahead)
                {
                    MatchDescription = "(" + ahead + " - " + against + ") " + _textService.GetLocalizedText("Loss");
                }
                else
                {
                    MatchDescription = "(" + against + " - " + ahead + ") " + _textService.GetLocalizedText("Draw");
                }

                // Only steps one to three are marked completed. Step four's completed flag is not
                // touched here.
                MatchFaseOneCompleted = true;
                MatchFaseTwoCompleted = true;
                MatchFaseThreeCompleted = true;

                // enable
                MatchFaseOneEnabled = false;
                MatchFaseTwoEnabled = false;
                MatchFaseThreeEnabled = false;
                // With steps one to three disabled, only the results command navigates for a
                // finished match.
                MatchFaseFourEnabled = true;
            }
            else
            {
                // For a match that is not finished, the description is the match's formatted date
                // instead of a score.
                MatchDescription = Match.FormattedDate;

                // Completion mirrors the progress flags stored on the match.
                MatchFaseOneCompleted = Match.PlayerListCompleted;
                MatchFaseTwoCompleted = Match.PreparationCompleted;
                MatchFaseThreeCompleted = Match.MatchStatus == MatchStatus.Finished;

                // The steps are chained: step one is always open, step two opens once the player
                // list is completed, and step three once preparation is completed. Step four's
                // enabled flag is left as it was, false on a fresh instance.
                MatchFaseOneEnabled = true;
                MatchFaseTwoEnabled = Match.PlayerListCompleted;
                MatchFaseThreeEnabled = Match.PreparationCompleted;
            }
        }

        /// <summary>
        /// Needs Match to be loaded, or the first line throws. LoadData does not call it, so the
        /// caller decides when the weather is fetched.
        /// </summary>
        public async Task GetWeather()
        {
            // A past match gets no forecast, and Weather and FormattedWeather are left unchanged.
            // This check compares full date-times, while the day offset below compares dates only.
            if (Match.Scheduled < DateTime.Now)
            {
                return;
            }

            // Calendar days from today to the match day, the day the forecast is looked up by. For
            // example, a match tomorrow morning gives day 1, even when it is under 24 hours away.
            TimeSpan difference = Match.Scheduled.Date - DateTime.Now.Date;
            // Stays 0 for a match later today. The difference is always a whole number of days, so
            // Floor only converts it. Example: a match three calendar days ahead gives 3.
            int predictDay = 0;
            if (difference.TotalDays > 0)
            {
                predictDay = (int) Math.Floor(difference.TotalDays);
            }
            IWeatherService weatherService = Mvx.Resolve<IWeatherService>();

            // The forecast is for the venue: our own team's city and country for a home match, the
            // opponent's city and country otherwise.
            if (Match.HomeMatch)
            {
                ITeamService teamService = Mvx.Resolve<ITeamService>();
                Models.Team self = teamService.GetTeam();
                Weather = await weatherService.GetForecast(self.City, self.Country, predictDay);
            }
            else
            {
                Weather =
                    await
                        weatherService.GetForecast(Match.Opponent.City, Match.Opponent.Country, predictDay);
            }

            // A null forecast leaves FormattedWeather at its previous value.
            if (Weather != null)
            {
                // The converter receives the numeric value of the weather type as text and the
                // Kelvin temperature as text.
                FormattedWeather = MatchEventConverter.Instance.FormattedWeather(string.Empty + (int) Weather.Type, string.Empty + Weather.TempKelvin);
            }
        }

        #endregion

        #region "commands"

        /// <summary>
        /// Opens the player-list step. MatchPlayerListViewModel reads the "id" entry back with
        /// Convert.ToInt32.
        /// </summary>
        private void OnStepOneCommand()
        {
            // Needed because the command has no can-execute. It also keeps Match.Id from being
            // read before a match is loaded, since every flag is false until then.
            if (!MatchFaseOneEnabled)
            {
                return;
            }

            var bundle = new MvxBundle();

            bundle.Data.Add("id", string.Empty + Match.Id);

            ShowViewModel<MatchPlayerListViewModel>(bundle);
        }

        /// <summary>
        /// Opens the preparation step, which is enabled once the player list is completed.
        /// </summary>
        private void OnStepTwoCommand()
        {
            if (!MatchFaseTwoEnabled)
            {
                return;
            }

            var bundle = new MvxBundle();

            bundle.Data.Add("id", string.Empty + Match.Id);

            ShowViewModel<MatchPreparationViewModel>(bundle);
        }

        /// <summary>
        /// Opens the play step, which is enabled once preparation is completed.
        /// </summary>
        private void OnStepThree()
        {
            if (!MatchFaseThreeEnabled)
            {
                return;
            }

            var bundle = new MvxBundle();

            bundle.Data.Add("id", string.Empty + Match.Id);

            ShowViewModel<Match.PlayMatchViewModel>(bundle);
        }

        /// <summary>
        /// Opens the played-match results. Only the finished-match branch of LoadData sets this
        /// step's flag to true.
        /// </summary>
        private void OnStepFour()
        {
            if (!MatchFaseFourEnabled)
            {
                return;
            }

            var bundle = new MvxBundle();

            bundle.Data.Add("id", string.Empty + Match.Id);

            ShowViewModel<PlayedMatchViewModel>(bundle);
        }

        #endregion
    }
}
