/*
 * Backs one settings detail page whose content is picked by a row and section pair from the
 * navigation bundle: team settings, app info or test options. The constructor loads localized
 * labels first and then builds paired lists of display strings and numeric values for player
 * counts and half durations, which the view's pickers index into through SetNumberOfPlayers and
 * SetMatchDuration. InitFromBundle sets RowIndex and SectionIndex, and LoadData reads them to
 * fetch the team only for the team page. Selection handlers edit the in-memory Team and Session,
 * and SaveData persists the team through the team service. Two further actions fill or wipe the
 * local database through the test data service after a confirmation dialog.
 */
using Acr.UserDialogs;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.NativeResolver;
using VelmeRex.Core.Services.TeamService;
using VelmeRex.Core.Services.TestDataService;
using VelmeRex.Core.Services.TextService;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace VelmeRex.Core.ViewModels.Settings
{
    /// <summary>
    /// Each property setter returns early when the new value equals the current one, so a change
    /// notification is raised only for a real change.
    /// </summary>
    [RequestedPresentation(Section = Section.Main, PresentationType = PresentationType.Stack)]
    public class SettingsDetailViewModel : MvxViewModel
    {
        private readonly ITeamService _teamService;
        private readonly ITextService _textService;

        /// <summary>
        /// Format string from the "SettingsMatchDuration" key, filled by LoadText and applied to a
        /// minute count in both SetMatchDuration and LoadData to build HalfDurationValue.
        /// </summary>
        private string _matchDurationFormat;
        /// <summary>
        /// Localized suffix placed after each player count, giving labels such as "11 " followed by
        /// this text; set by LoadText before the option lists are built.
        /// </summary>
        private string _playersText;

        /// <summary>
        /// Written by InitFromBundle and read by LoadData. Both default to 0, which LoadData treats
        /// as the team page, so an instance whose bundle has no "row" key still loads the team.
        /// </summary>
        public int RowIndex;
        public int SectionIndex;

        public SettingsDetailViewModel()
        {
            _textService = Mvx.Resolve<ITextService>();
            _teamService = Mvx.Resolve<ITeamService>();
            NrOfPlayerValues = new List<int>();
            NrOfPlayersOptions = new List<string>();
            HalfDurationValues = new List<int>();
            HalfDurationOptions = new List<string>();

            // Must run before the option lists below, because every player option is composed with
            // _playersText, which is loaded here.
            LoadText();

            // Fixed, unlocalized names; SelectTemperatureUnit and LoadData write the same literal
            // strings into ForecastValueText.
            const string celcius = "Celcius";
            const string fahrenheit = "Fahrenheit";
            var temperatureOptions = new List<string>();
            temperatureOptions.Add(celcius);
            temperatureOptions.Add(fahrenheit);
            TemperatureOptions = temperatureOptions;

            // The lists were created empty a few lines above, so at construction this condition
            // holds and the block fills them.
            if(NrOfPlayersOptions.Count <= 1)
            {
                // Each label is added together with its number so that index i in
                // NrOfPlayersOptions and NrOfPlayerValues describes the same choice;
                // SetNumberOfPlayers relies on this pairing, e.g. football index 1 is "8 ..." and
                // 8.
                if(Configuration.SportType == SportType.Football)
                {
                    NrOfPlayersOptions.Add("11 " + _playersText);
                    NrOfPlayerValues.Add(11);

                    NrOfPlayersOptions.Add("8 " + _playersText);
                    NrOfPlayerValues.Add(8);

                    NrOfPlayersOptions.Add("6 " + _playersText);
                    NrOfPlayerValues.Add(6);
                }
                else
                {
                    NrOfPlayersOptions.Add("11 " + _playersText);
                    NrOfPlayerValues.Add(11);

                    NrOfPlayersOptions.Add("9 " + _playersText);
                    NrOfPlayerValues.Add(9);

                    NrOfPlayersOptions.Add("7 " + _playersText);
                    NrOfPlayerValues.Add(7);
                }

                // Half durations count down in 5-minute steps to 15: football starts at 35 and
                // gives 35, 30, 25, 20, 15 (five choices), other sports start at 45 and give seven
                // choices.
                var halfTime = 45;
                if(Configuration.SportType == SportType.Football)
                {
                    halfTime = 35;
                }

                while(halfTime >= 15)
                {
                    // The "FirstRunStep4Duration" text is used as a format string with the minute
                    // count as its argument; the matching integer goes into HalfDurationValues at
                    // the same index.
                    HalfDurationOptions.Add(string.Format(_textService.GetLocalizedText("FirstRunStep4Duration"), halfTime));
                    HalfDurationValues.Add(halfTime);
                    halfTime -= 5;
                }
            }
        }

        private Models.Team _team;

        /// <summary>
        /// Edited in place by the selection handlers; changes reach storage only when SaveData
        /// calls the team service.
        /// </summary>
        public Models.Team Team
        {
            get { return _team; }
            set
            {
                if(_team == value)
                {
                    return;
                }

                _team = value;
                RaisePropertyChanged("Team");
            }
        }

        private List<string> _numberOfPlayersOptions;

        /// <summary>
        /// List properties compare by reference, so adding items to the existing list, as the
        /// constructor does, raises no notification; only assigning a different list instance does.
        /// </summary>
        public List<string> NrOfPlayersOptions
        {
            get { return _numberOfPlayersOptions; }
            set
            {
                if(_numberOfPlayersOptions == value)
                {
                    return;
                }

                _numberOfPlayersOptions = value;
                RaisePropertyChanged("NrOfPlayersOptions");
            }
        }

        private List<int> _numberOfPlayerValues;

        public List<int> NrOfPlayerValues
        {
            get { return _numberOfPlayerValues; }
            set
            {
                if(_numberOfPlayerValues == value)
                {
                    return;
                }

                _numberOfPlayerValues = value;
                RaisePropertyChanged("NrOfPlayerValues");
            }
        }

        private string _titleText;

        /// <summary>
        /// string.Equals treats two nulls as equal, so setting null over null raises nothing.
        /// </summary>
        public string TitleText
        {
            get { return _titleText; }
            set
            {
                if(string.Equals(_titleText, value))
                {
                    return;
                }

                _titleText = value;
                RaisePropertyChanged("TitleText");
            }
        }

        private string _nameText;

        public string NameText
        {
            get { return _nameText; }
            set
            {
                if(string.Equals(_nameText, value))
                {
                    return;
                }

                _nameText = value;
                RaisePropertyChanged("NameText");
            }
        }

        private string _namePlaceHolderText;

        public string NamePlaceHolderText
        {
            get { return _namePlaceHolderText; }
            set
            {
                if(string.Equals(_namePlaceHolderText, value))
                {
                    return;
                }

                _namePlaceHolderText = value;
                RaisePropertyChanged("NamePlaceHolderText");
            }
        }

        private string _nrOfPlayersText;

        public string NrOfPlayersText
        {
            get { return _nrOfPlayersText; }
            set
            {
                if(string.Equals(_nrOfPlayersText, value))
                {
                    return;
                }

                _nrOfPlayersText = value;
                RaisePropertyChanged("NrOfPlayersText");
            }
        }

        private string _appNameText;

        public string AppNameText
        {
            get { return _appNameText; }
            set
            {
                if(string.Equals(_appNameText, value))
                {
                    return;
                }

                _appNameText = value;
                RaisePropertyChanged("AppNameText");
            }
        }

        private string _versionText;

        public string VersionText
        {
            get { return _versionText; }
            set
            {
                if(string.Equals(_versionText, value))
                {
                    return;
                }

                _versionText = value;
                RaisePropertyChanged("VersionText");
            }
        }

        private string _cancelText;

        public string CancelText
        {
            get { return _cancelText; }
            set
            {
                if(string.Equals(_cancelText, value))
                {
                    return;
                }

                _cancelText = value;
                RaisePropertyChanged("CancelText");
            }
        }

        private string _matchDurationText;

        public string MatchDurationText
        {
            get { return _matchDurationText; }
            set
            {
                if(string.Equals(_matchDurationText, value))
                {
                    return;
                }

                _matchDurationText = value;
                RaisePropertyChanged("MatchDurationText");
            }
        }

        private string _fillDatabaseText;

        public string FillDatabaseText
        {
            get { return _fillDatabaseText; }
            set
            {
                if(string.Equals(_fillDatabaseText, value))
                {
                    return;
                }

                _fillDatabaseText = value;
                RaisePropertyChanged("FillDatabaseText");
            }
        }

        private string _wipeDatabaseText;

        public string WipeDatabaseText
        {
            get { return _wipeDatabaseText; }
            set
            {
                if(string.Equals(_wipeDatabaseText, value))
                {
                    return;
                }

                _wipeDatabaseText = value;
                RaisePropertyChanged("WipeDatabaseText");
            }
        }

        private string _halfDurationValue;

        /// <summary>
        /// Holds formatted display text for the chosen half duration, not a number; built from
        /// _matchDurationFormat by SetMatchDuration and LoadData.
        /// </summary>
        public string HalfDurationValue
        {
            get { return _halfDurationValue; }
            set
            {
                if(string.Equals(_halfDurationValue, value))
                {
                    return;
                }

                _halfDurationValue = value;
                RaisePropertyChanged("HalfDurationValue");
            }
        }

        private List<string> _halfDurationOptions;

        /// <summary>
        /// Paired by index with HalfDurationValues; the view shows these strings while
        /// SetMatchDuration reads the integer at the same position.
        /// </summary>
        public List<string> HalfDurationOptions
        {
            get { return _halfDurationOptions; }
            set
            {
                if(_halfDurationOptions == value)
                {
                    return;
                }

                _halfDurationOptions = value;
                RaisePropertyChanged("HalfDurationOptions");
            }
        }

        private List<int> _halfDurationValues;

        public List<int> HalfDurationValues
        {
            get { return _halfDurationValues; }
            set
            {
                if(_halfDurationValues == value)
                {
                    return;
                }

                _halfDurationValues = value;
                RaisePropertyChanged("HalfDurationValues");
            }
        }

        private List<string> _temperatureOptions;

        public List<string> TemperatureOptions
        {
            get { return _temperatureOptions; }
            set
            {
                if(_temperatureOptions == value)
                {
                    return;
                }

                _temperatureOptions = value;
                RaisePropertyChanged("TemperatureOptions");
            }
        }

        private string _saveText;

        public string SaveText
        {
            get { return _saveText; }
            set
            {
                if(string.Equals(_saveText, value))
                {
                    return;
                }

                _saveText = value;
                RaisePropertyChanged("SaveText");
            }
        }

        private string _savedText;

        public string SavedText
        {
            get { return _savedText; }
            set
            {
                if(string.Equals(_savedText, value))
                {
                    return;
                }

                _savedText = value;
                RaisePropertyChanged("SavedText");
            }
        }

        private string _cityText;

        public string CityText
        {
            get { return _cityText; }
            set
            {
                if(string.Equals(_cityText, value))
                {
                    return;
                }

                _cityText = value;
                RaisePropertyChanged("CityText");
            }
        }

        private string _countryText;

        public string CountryText
        {
            get { return _countryText; }
            set
            {
                if(string.Equals(_countryText, value))
                {
                    return;
                }

                _countryText = value;
                RaisePropertyChanged("CountryText");
            }
        }

        private string _forecastText;

        public string ForecastText
        {
            get { return _forecastText; }
            set
            {
                if(string.Equals(_forecastText, value))
                {
                    return;
                }

                _forecastText = value;
                RaisePropertyChanged("ForecastText");
            }
        }

        private string _forecastValueText;

        public string ForecastValueText
        {
            get { return _forecastValueText; }
            set
            {
                if(string.Equals(_forecastValueText, value))
                {
                    return;
                }

                _forecastValueText = value;
                RaisePropertyChanged("ForecastValueText");
            }
        }

        private string _doneText;

        public string DoneText
        {
            get { return _doneText; }
            set
            {
                if(string.Equals(_doneText, value))
                {
                    return;
                }

                _doneText = value;
                RaisePropertyChanged("DoneText");
            }
        }

        /// <summary>
        /// Reports the page under the fixed view name "SettingsDetails" through the native resolver
        /// service, whatever section value is given.
        /// </summary>
        public void TrackView(int section)
        {
            var properties = new Dictionary<string, string>();
            switch(section)
            {
                case 0:
                    properties.Add("Section", "Team");
                    break;

                case 1:
                    properties.Add("Section", "Info");
                    break;
            }

            Mvx.Resolve<INativeResolverService>().TrackView("SettingsDetails");
        }

        /// <summary>
        /// Fills the label properties from the text service and caches the two strings later used
        /// to compose text, _playersText and _matchDurationFormat. WipeDatabaseText is a fixed
        /// English literal and AppNameText comes from the shared Session.
        /// </summary>
        private void LoadText()
        {
            NameText = _textService.GetLocalizedText("Name");
            NamePlaceHolderText = _textService.GetLocalizedText("NamePlaceholder");
            NrOfPlayersText = _textService.GetLocalizedText("NrOfPlayers");
            VersionText = _textService.GetLocalizedText("Version");
            CancelText = _textService.GetLocalizedText("Cancel");
            DoneText = _textService.GetLocalizedText("Done");
            _playersText = _textService.GetLocalizedText("Players");
            MatchDurationText = _textService.GetLocalizedText("MatchDuration");
            _matchDurationFormat = _textService.GetLocalizedText("SettingsMatchDuration");
            FillDatabaseText = _textService.GetLocalizedText("FillDummyData");
            WipeDatabaseText = "Wipe database";
            SaveText = _textService.GetLocalizedText("Save");
            SavedText = _textService.GetLocalizedText("SettingsSaved");
            CityText = _textService.GetLocalizedText("City");
            CountryText = _textService.GetLocalizedText("Country");
            ForecastText = _textService.GetLocalizedText("Forecast");

            AppNameText = Session.Instance.AppName;
        }

        /// <summary>
        /// Runs bundle initialization with an empty bundle; with no "row" key only the base
        /// initialization runs, so TitleText, RowIndex and SectionIndex keep their current values.
        /// </summary>
        public void ForceInitFromBundle()
        {
            InitFromBundle(new MvxBundle());
        }

        protected override void InitFromBundle(IMvxBundle parameters)
        {
            base.InitFromBundle(parameters);
            // Without a "row" entry nothing below runs; a missing "section" entry leaves section
            // null, which matches no case.
            if(parameters.Data.ContainsKey("row"))
            {
                string row;
                parameters.Data.TryGetValue("row", out row);

                string section;
                parameters.Data.TryGetValue("section", out section);

                // Section "0" with row "0" gives the team page and row "1" the info page; section
                // "1" gives the test options page with RowIndex 0 whatever the row is. Any other
                // combination leaves the title and indices unchanged.
                switch(section)
                {
                    case "0":

                        switch(row)
                        {
                            case "0": //team
                                TitleText = _textService.GetLocalizedText("Team");
                                RowIndex = 0;
                                SectionIndex = 0;
                                break;

                            case "1": //info
                                TitleText = _textService.GetLocalizedText("Info");
                                RowIndex = 1;
                                SectionIndex = 0;
                                break;
                        }
                        break;

                    case "1":
                        TitleText = _textService.GetLocalizedText("TestOptions");
                        RowIndex = 0;
                        SectionIndex = 1;
                        break;
                }
            }
        }

        /// <summary>
        /// index is a position in the picker built from NrOfPlayersOptions, so it must lie within
        /// NrOfPlayerValues (0 to 2), and Team must already be loaded. Only the in-memory team
        /// changes until SaveData runs.
        /// </summary>
        public void SetNumberOfPlayers(int index)
        {
            Team.NrOfPlayers = NrOfPlayerValues[index];
        }

        public void SetMatchDuration(int index)
        {
            // The team stores seconds: football index 0 is 35 minutes, so
            // DefaultHalfDurationInSeconds becomes 35 * 60 = 2100.
            Team.DefaultHalfDurationInSeconds = (HalfDurationValues[index] * 60);
            // Uses _matchDurationFormat from the "SettingsMatchDuration" key as a format string with
            // the minutes as its argument. This is a different key from the MatchDurationText
            // label.
            HalfDurationValue = string.Format(_matchDurationFormat, HalfDurationValues[index]);
        }

        /// <summary>
        /// Asks for confirmation, shows a loading dialog while the test data service fills the
        /// database, disposes the dialog once the fill completes and then shows an alert. Declared
        /// async void, so callers cannot await it.
        /// </summary>
        public async void FillDatabaseWithDummyData()
        {
            if(await UserDialogs.Instance.ConfirmAsync("Clear and fill local database with dummy data?", "Dummy data", "Yes", "No"))
            {
                var progress = UserDialogs.Instance.Loading("Generating data", null, "Cancel", true);
                progress.Show();

                ITestDataService testData = Mvx.Resolve<ITestDataService>();
                await testData.FillAppWithTestData();
                progress.Dispose();

                UserDialogs.Instance.Alert("Database now filled with dummy data", "Database filled");
            }
        }

        /// <summary>
        /// Asks for confirmation, then wipes the database through the test data service and tells
        /// the user to restart the app so the first use wizard runs again.
        /// </summary>
        public async void WipeDatabase()
        {
            if(await UserDialogs.Instance.ConfirmAsync("Wipe database?", "Dummy data", "Yes", "No"))
            {
                ITestDataService testData = Mvx.Resolve<ITestDataService>();
                await testData.WipeDatabase();

                UserDialogs.Instance.Alert("Database Wiped! Kill the app and start restart it to run the first use wizard");
            }
        }

        /// <summary>
        /// Only the team page (section 0, row 0) loads data. The team is fetched once on a
        /// thread-pool thread via Task.Run, and HalfDurationValue is then built from the stored
        /// seconds with integer division, e.g. 2100 or 2130 seconds both give 35. When Team is
        /// already set, the fetch and HalfDurationValue are skipped and only ForecastValueText is
        /// refreshed.
        /// </summary>
        public async Task LoadData()
        {
            if(SectionIndex == 0 && RowIndex == 0)
            {
                if(Team == null)
                {
                    await Task.Run(() => LoadTeam());

                    HalfDurationValue = string.Format(_matchDurationFormat, (Team.DefaultHalfDurationInSeconds / 60));
                }

                // Any unit other than Celcius is shown as Fahrenheit.
                if(Team.TemperatureUnit == TemperatureUnit.Celcius)
                {
                    ForecastValueText = "Celcius";
                }
                else
                {
                    ForecastValueText = "Fahrenheit";
                }
            }
        }

        /// <summary>
        /// Shows an action sheet titled with ForecastText; each choice updates the team, the
        /// session-wide unit and the displayed value together, without saving. Team must be
        /// non-null when a choice is tapped.
        /// </summary>
        public void SelectTemperatureUnit()
        {
            var actionSheetConfig = new ActionSheetConfig();
            actionSheetConfig.Add("Celcius", () =>
            {
                Team.TemperatureUnit = TemperatureUnit.Celcius;
                Session.Instance.TemperatureUnit = TemperatureUnit.Celcius;
                ForecastValueText = "Celcius";
            });
            actionSheetConfig.Add("Fahrenheit", () =>
            {
                Team.TemperatureUnit = TemperatureUnit.Fahrenheit;
                Session.Instance.TemperatureUnit = TemperatureUnit.Fahrenheit;
                ForecastValueText = "Fahrenheit";
            });
            actionSheetConfig.Title = ForecastText;

            UserDialogs.Instance.ActionSheet(actionSheetConfig);
        }

        public void SaveData()
        {
            // A null or empty name is replaced by the localized fallback before trimming; a name
            // of only spaces passes this check and trims to an empty string.
            if(string.IsNullOrEmpty(Team.Name))
            {
                Team.Name = _textService.GetLocalizedText("TeamNameFallback");
            }

            Team.Name = Team.Name.Trim();

            // Session mirrors the unit and, after saving, the trimmed name that were written with
            // the team.
            Session.Instance.TemperatureUnit = Team.TemperatureUnit;

            _teamService.Save(Team);

            Mvx.Resolve<INativeResolverService>().TrackEvent("SaveSettings", string.Empty);

            Session.Instance.TeamName = Team.Name;
            Session.Instance.ShowToast(_textService.GetLocalizedText("Saved"), SavedText);
        }

        /// <summary>
        /// Called inside Task.Run from LoadData; assigning through the Team setter raises the Team
        /// change notification from that worker thread.
        /// </summary>
        private void LoadTeam()
        {
            Team = _teamService.GetTeam();
        }
    }
}
