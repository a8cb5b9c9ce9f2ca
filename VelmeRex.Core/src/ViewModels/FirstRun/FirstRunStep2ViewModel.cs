using System;
using Acr.UserDialogs;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Services.NativeResolver;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;
using System.Windows.Input;

namespace VelmeRex.Core.ViewModels.FirstRun
{
    /// <summary>
    /// FirstRunStep2 view model. Used for showing the team info
    /// </summary>
    [RequestedPresentation(Section = Section.FirstRun, PresentationType = PresentationType.Stack)]
    public class FirstRunStep2ViewModel : BaseViewModel
    {
        private readonly ITextService _textService;

        /// <summary>
        /// Holder for the error text
        /// </summary>
        private string _errorText;

        /// <summary>
        /// GoToNextStep command
        /// </summary>
        private ICommand _goToNextStepCommand;

        /// <summary>
        /// TitleText text getter
        /// </summary>
        private string _titleText;

        /// <summary>
        /// "Next" text getter
        /// </summary>
        private string _nextText;

        /// <summary>
        /// IntroText text getter
        /// </summary>
        private string _introText;

        /// <summary>
        /// Step text getter
        /// </summary>
        private string _stepText;

        /// <summary>
        /// Team name getter
        /// </summary>
        private string _teamName;

        /// <summary>
        /// Team city getter
        /// </summary>
        private string _teamCity;

        /// <summary>
        /// Team country getter
        /// </summary>
        private string _teamCountry;

        /// <summary>
        /// Team name plave holder text getter
        /// </summary>
        private string _teamNamePlaceHolderText;

        /// <summary>
        /// city text getter
        /// </summary>
        private string _cityText;

        /// <summary>
        /// Country text getter
        /// </summary>
        private string _countryText;

        /// <summary>
        /// Initializes a new instance of the <see cref="FirstRunStep2ViewModel" /> class.
        /// </summary>
        /// <param name="textService">The text service for localization.</param>
        public FirstRunStep2ViewModel(ITextService textService)
        {
            // The text service must be assigned before LoadText runs, because every label below is
            // read through it.
            _textService = textService;

            // LoadText also copies the team fields from InitialSetupContainer, so going back to
            // this step shows what the user entered before.
            LoadText();
            InitCommands();

            // The view is tracked only after the text and command are set up, so a failure in
            // either one stops it from being recorded.
            Mvx.Resolve<INativeResolverService>().TrackView("FirstRun2");
        }

        /// <summary>
        /// Gets the go to next step command.
        /// </summary>
        /// <value>The go to next step command.</value>
        public ICommand GoToNextStepCommand
        {
            get { return _goToNextStepCommand; }
            set
            {
                // The command is compared with Equals, so assigning the same instance again raises
                // no change notification.
                if (Equals(_goToNextStepCommand, value)) return;
                _goToNextStepCommand = value;
                RaisePropertyChanged("GoToNextStepCommand");
            }
        }

        /// <summary>
        /// Gets the title text.
        /// </summary>
        /// <value>The title text.</value>
        public string TitleText
        {
            get { return _titleText; }
            set
            {
                // Ordinal comparison means a change only in letter case, such as "Team" to "team",
                // still counts as new and raises a notification.
                if (string.Equals(_titleText, value, StringComparison.Ordinal)) return;
                _titleText = value;
                RaisePropertyChanged("TitleText");
            }
        }

        /// <summary>
        /// Gets the next text.
        /// </summary>
        /// <value>The next text.</value>
        public string NextText
        {
            get { return _nextText; }
            set
            {
                if (string.Equals(_nextText, value, StringComparison.Ordinal)) return;
                _nextText = value;
                RaisePropertyChanged("NextText");
            }
        }

        /// <summary>
        /// Gets the intro text.
        /// </summary>
        /// <value>The intro text.</value>
        public string IntroText
        {
            get { return _introText; }
            set
            {
                if (string.Equals(_introText, value, StringComparison.Ordinal)) return;
                _introText = value;
                RaisePropertyChanged("IntroText");
            }
        }

        /// <summary>
        /// Gets the step text
        /// </summary>
        public string StepText
        {
            get { return _stepText; }
            set
            {
                if (string.Equals(_stepText, value, StringComparison.Ordinal)) return;
                _stepText = value;
                RaisePropertyChanged("StepText");
            }
        }

        /// <summary>
        /// Gets the teamName
        /// </summary>
        public string TeamName
        {
            get { return _teamName; }
            set
            {
                if (string.Equals(_teamName, value, StringComparison.Ordinal)) return;
                _teamName = value;
                RaisePropertyChanged("TeamName");
            }
        }

        /// <summary>
        /// Gets the TeamCity name
        /// </summary>
        public string TeamCity
        {
            get { return _teamCity; }
            set
            {
                if (string.Equals(_teamCity, value, StringComparison.Ordinal)) return;
                _teamCity = value;
                RaisePropertyChanged("TeamCity");
            }
        }

        /// <summary>
        /// Gets the team country name
        /// </summary>
        public string TeamCountry
        {
            get { return _teamCountry; }
            set
            {
                if (string.Equals(_teamCountry, value, StringComparison.Ordinal)) return;
                _teamCountry = value;
                RaisePropertyChanged("TeamCountry");
            }
        }

        /// <summary>
        /// Gets the Team name place holder text
        /// </summary>
        public string TeamNamePlaceHolderText
        {
            get { return _teamNamePlaceHolderText; }
            set
            {
                if (string.Equals(_teamNamePlaceHolderText, value, StringComparison.Ordinal)) return;
                _teamNamePlaceHolderText = value;
                RaisePropertyChanged("TeamNamePlaceHolderText");
            }
        }

        /// <summary>
        /// Gets the city text
        /// </summary>
        public string CityText
        {
            get { return _cityText; }
            set
            {
                if (string.Equals(_cityText, value, StringComparison.Ordinal)) return;
                _cityText = value;
                RaisePropertyChanged("CityText");
            }
        }

        /// <summary>
        /// Gets the country text
        /// </summary>
        public string CountryText
        {
            get { return _countryText; }
            set
            {
                if (string.Equals(_countryText, value, StringComparison.Ordinal)) return;
                _countryText = value;
                RaisePropertyChanged("CountryText");
            }
        }

        /// <summary>
        /// Loads the text and sets localized ones and base data ones.
        /// </summary>
        private void LoadText()
        {
            Title = _textService.GetLocalizedText("FirstRunStep2Title");
            TitleText = Session.Instance.AppName;
            NextText = _textService.GetLocalizedText("Next");
            IntroText = _textService.GetLocalizedText("FirstRunStep2Intro");
            // Step 2 of 4. If the resource reads "Step {0} of {1}", this gives "Step 2 of 4". The
            // resource must keep both placeholders or string.Format throws.
            StepText = string.Format(_textService.GetLocalizedText("FirstRunStepXofY"), 2, 4);
            TeamNamePlaceHolderText = _textService.GetLocalizedText("TeamName");
            // The error text is kept in a field rather than a bound property because only the
            // alert in GoToNextStep uses it.
            _errorText = _textService.GetLocalizedText("FirstRunStep2Error");
            // Restoring from the shared container keeps the entered values when the user moves
            // back and forth between steps.
            TeamName = Session.Instance.InitialSetupContainer.TeamName;
            TeamCity = Session.Instance.InitialSetupContainer.CityName;
            TeamCountry = Session.Instance.InitialSetupContainer.CountryName;
            CityText = _textService.GetLocalizedText("City");
            CountryText = _textService.GetLocalizedText("Country");
        }

        /// <summary>
        /// Inits the commands.
        /// </summary>
        private void InitCommands()
        {
            GoToNextStepCommand = new MvxCommand(GoToNextStep);
        }

        /// <summary>
        /// Goes to the next step in the initial setup wizard.
        /// </summary>
        private void GoToNextStep()
        {
            // Only the team name is required. City and country may be null or empty, and a name of
            // only spaces passes this check.
            if (string.IsNullOrEmpty(TeamName))
            {
                UserDialogs.Instance.Alert(_errorText);
            }
            else
            {
                // The container is written only when validation passes, so a failed attempt leaves
                // the stored values unchanged.
                Session.Instance.InitialSetupContainer.TeamName = TeamName;
                Session.Instance.InitialSetupContainer.CityName = TeamCity;
                Session.Instance.InitialSetupContainer.CountryName = TeamCountry;

                // Navigation comes after the values are stored, so later steps read the updated
                // container.
                ShowViewModel<FirstRunStep3ViewModel>();
            }
        }
    }
}
