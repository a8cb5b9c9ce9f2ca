/*
 * MainViewModel is the root screen of the main section. Its constructor builds seven child view
 * models once and exposes them, along with a title and five tab captions, as bindable properties.
 * Every setter compares the incoming value with the stored one and raises a property-changed
 * event, named after the property, only when they differ, so repeated assignments stay silent.
 * LoadText fills the captions at the end of construction from the injected text service and the
 * shared session. NavigateToSettingsView chooses which settings view model to show from a platform
 * flag that the caller passes in.
 */
using System;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.CrossCore;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Messages;
using VelmeRex.Core.Services;
using VelmeRex.Core.Services.NativeResolver;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;
using VelmeRex.Core.ViewModels.Settings;
using VelmeRex.Core.ViewModels.Team;
using VelmeRex.Core.ViewModels.Matches;
using VelmeRex.Core.ViewModels.Statistics;

namespace VelmeRex.Core.ViewModels{
    /// <summary>
    /// Root of the main section; ClearHistory drops any earlier navigation stack so this screen
    /// becomes the only entry.
    /// </summary>
    [RequestedPresentation(Section = Section.Main, PresentationType = PresentationType.Stack, ClearHistory = true)]
    public class MainViewModel
        : BaseViewModel
    {
        /// <summary>
        /// The text service is injected and read only by LoadText, which runs during construction,
        /// so the captions are not refreshed later by this class.
        /// </summary>
        private readonly ITextService _textService;
        /// <summary>
        /// Builds one instance of each tab view model up front so the tabs can bind to them before
        /// any navigation happens.
        /// </summary>
        public MainViewModel(ITextService textService)
        {
            _textService = textService;
            // The children are created with new rather than through navigation, and
            // MatchTypeViewModel and StatisticsViewModel resolve their own text service in their
            // constructors, so that service must be registered before this constructor runs.
            this.DashboardViewModel = new DashboardViewModel();
            this.TeamsViewModel = new TeamViewModel();
            // The TeamViewModel built above creates its own TeamsMainViewModel, so this property
            // and TeamsViewModel.TeamsMainViewModel hold two separate instances.
            this.TeamsMainViewModel = new TeamsMainViewModel();
            this.SettingsViewModel = new SettingsViewModel();
            this.SettingsMainViewModel = new SettingsMainViewModel();
            this.MatchTypeViewModel = new MatchTypeViewModel();
            this.StatisticsViewModel = new StatisticsViewModel();

            // Runs last so every caption is set before the view first reads the bindings.
            this.LoadText();
        }

        /// <summary>
        /// The public setter lets a caller swap the dashboard after construction, and bound views
        /// are told through the "DashboardViewModel" change event.
        /// </summary>
        private DashboardViewModel _dashboardViewModel;
        public DashboardViewModel DashboardViewModel
        {
            get { return _dashboardViewModel; }
            set
            {
                // Reference comparison: assigning the same instance raises no change event, while
                // an equal but distinct instance still does.
                if (_dashboardViewModel == value)
                {
                    return;
                }

                _dashboardViewModel = value;
                // The string must match the property name exactly, because bindings find the
                // changed property by this name; a mismatch leaves the view showing the old value
                // with no error.
                this.RaisePropertyChanged("DashboardViewModel");
            }
        }

        private SettingsViewModel _settingsViewModel;
        public SettingsViewModel SettingsViewModel
        {
            get { return _settingsViewModel; }
            set
            {
                if (_settingsViewModel == value)
                {
                    return;
                }

                _settingsViewModel = value;
                this.RaisePropertyChanged("SettingsViewModel");
            }
        }

        private SettingsMainViewModel _settingsMainViewModel;
        public SettingsMainViewModel SettingsMainViewModel
        {
            get { return _settingsMainViewModel; }
            set
            {
                if (_settingsMainViewModel == value)
                {
                    return;
                }

                _settingsMainViewModel = value;
                this.RaisePropertyChanged("SettingsMainViewModel");
            }
        }

        /// <summary>
        /// The property is named TeamsViewModel while its type is TeamViewModel, and bindings must
        /// use the property name.
        /// </summary>
        private TeamViewModel _teamsViewModel;
        public TeamViewModel TeamsViewModel
        {
            get { return _teamsViewModel; }
            set
            {
                if (_teamsViewModel == value)
                {
                    return;
                }

                _teamsViewModel = value;
                this.RaisePropertyChanged("TeamsViewModel");
            }
        }

        private TeamsMainViewModel _teamsMainViewModel;
        public TeamsMainViewModel TeamsMainViewModel
        {
            get { return _teamsMainViewModel; }
            set
            {
                if (_teamsMainViewModel == value)
                {
                    return;
                }

                _teamsMainViewModel = value;
                this.RaisePropertyChanged("TeamsMainViewModel");
            }
        }

        private MatchTypeViewModel _matchTypeViewModel;
        public MatchTypeViewModel MatchTypeViewModel
        {
            get { return _matchTypeViewModel; }
            set
            {
                if (_matchTypeViewModel == value)
                {
                    return;
                }

                _matchTypeViewModel = value;
                this.RaisePropertyChanged("MatchTypeViewModel");
            }
        }

        private StatisticsViewModel _statisticsViewModel;
        public StatisticsViewModel StatisticsViewModel
        {
            get { return _statisticsViewModel; }
            set
            {
                if (_statisticsViewModel == value)
                {
                    return;
                }

                _statisticsViewModel = value;
                this.RaisePropertyChanged("StatisticsViewModel");
            }
        }

        /// <summary>
        /// This caption and those that follow use the same guarded setter, and LoadText assigns
        /// each of them once during construction.
        /// </summary>
        private string _homeText;
        public string HomeText
        {
            get { return _homeText; }
            set
            {
                // Ordinal comparison, so captions that differ only in case or culture still raise
                // a change; null equals null and raises nothing.
                if (string.Equals(_homeText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _homeText = value;
                this.RaisePropertyChanged("HomeText");
            }
        }

        private string _teamText;
        public string TeamText
        {
            get { return _teamText; }
            set
            {
                if (string.Equals(_teamText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _teamText = value;
                this.RaisePropertyChanged("TeamText");
            }
        }

        private string _settingsText;
        public string SettingsText
        {
            get { return _settingsText; }
            set
            {
                if (string.Equals(_settingsText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _settingsText = value;
                this.RaisePropertyChanged("SettingsText");
            }
        }

        private string _matchesText;
        public string MatchesText
        {
            get { return _matchesText; }
            set
            {
                if (string.Equals(_matchesText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _matchesText = value;
                this.RaisePropertyChanged("MatchesText");
            }
        }

        private string _titleText;
        public string TitleText
        {
            get { return _titleText; }
            set
            {
                if (string.Equals(_titleText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _titleText = value;
                this.RaisePropertyChanged("TitleText");
            }
        }

        private string _statisticsText;
        public string StatisticsText
        {
            get { return _statisticsText; }
            set
            {
                if (string.Equals(_statisticsText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _statisticsText = value;
                this.RaisePropertyChanged("StatisticsText");
            }
        }

        /// <summary>
        /// The title comes from the session rather than the text service, so it is not run through
        /// localization like the tab captions.
        /// </summary>
        private void LoadText()
        {
            // If AppName is null, TitleText stays null, and the ordinal check treats it as equal
            // to the initial null, so no change event is raised.
            this.TitleText = Session.Instance.AppName;
            // Each caption is looked up by a fixed key, so a new tab caption needs both a property
            // here and a key that the text service can resolve.
            this.HomeText = this._textService.GetLocalizedText("Home");
            this.TeamText = this._textService.GetLocalizedText("Team");
            this.SettingsText = this._textService.GetLocalizedText("Settings");
            this.MatchesText = this._textService.GetLocalizedText("Matches");
            this.StatisticsText = this._textService.GetLocalizedText("Statistics");
        }

        /// <summary>
        /// iOS opens the single settings list, while other platforms open the combined view that
        /// holds both the main and detail settings models.
        /// </summary>
        public void NavigateToSettingsView(bool onIos)
        {
            // This view model does no platform detection of its own: true shows
            // SettingsMainViewModel and false shows SettingsViewModel.
            if (onIos)
            {
                // This shows a new instance through navigation; the SettingsMainViewModel property
                // above is not reused here.
                this.ShowViewModel<SettingsMainViewModel>();
            }
            else
            {
                // As in the iOS branch, navigation shows a fresh instance rather than the one held
                // by the SettingsViewModel property.
                this.ShowViewModel<SettingsViewModel>();
            }
        }
    }
}
