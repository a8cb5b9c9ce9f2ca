using Acr.UserDialogs;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Services.NativeResolver;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace VelmeRex.Core.ViewModels.FirstRun
{
    /// <summary>
    /// FirstRunStep3 view model. Here the user can select number of players for his team
    /// </summary>
    [RequestedPresentation(Section = Section.FirstRun, PresentationType = PresentationType.Stack)]
    public class FirstRunStep3ViewModel : BaseViewModel
    {
        private readonly ITextService _textService;

        /// <summary>
        /// holder for the player text
        /// </summary>
        private string _playersText;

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
        /// StepText text getter
        /// </summary>
        private string _stepText;

        /// <summary>
        /// Getter for the dropdown options for nr of players
        /// </summary>
        private List<string> _nrOfPlayersOptions;

        /// <summary>
        /// Getter for the dropdown values for nr of players
        /// </summary>
        private List<int> _nrOfPlayerValues;

        /// <summary>
        /// Nr of players text getter
        /// </summary>
        private string _numberOfPlayersText;

        /// <summary>
        /// Selected nr of players text
        /// </summary>
        private string _selectedNumberOfPlayersText;

        /// <summary>
        /// Initializes a new instance of the <see cref="FirstRunStep3ViewModel" /> class.
        /// </summary>
        /// <param name="textService">The text service for localization.</param>
        public FirstRunStep3ViewModel(ITextService textService)
        {
            // The text service must be set before LoadText and PresentOptionsDialog use it.
            _textService = textService;

            LoadText();
            InitCommands();
            // LoadData must follow LoadText because each option label appends _playersText. Run
            // the other way round, the labels would read "11 " with no word.
            LoadData();

            Mvx.Resolve<INativeResolverService>().TrackView("FirstRun3");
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
                if (string.Equals(_titleText, value)) return;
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
                if (string.Equals(_nextText, value)) return;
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
                if (string.Equals(_introText, value)) return;
                _introText = value;
                RaisePropertyChanged("IntroText");
            }
        }

        /// <summary>
        /// Gets the StepText
        /// </summary>
        public string StepText
        {
            get { return _stepText; }
            set
            {
                if (string.Equals(_stepText, value)) return;
                _stepText = value;
                RaisePropertyChanged("StepText");
            }
        }

        /// <summary>
        /// Getter for the dropdown options for nr of players
        /// </summary>
        public List<string> NrOfPlayersOptions
        {
            get { return _nrOfPlayersOptions; }
            set
            {
                if (Equals(_nrOfPlayersOptions, value)) return;
                _nrOfPlayersOptions = value;
                RaisePropertyChanged("NrOfPlayersOptions");
            }
        }

        /// <summary>
        /// Getter for the dropdown values for nr of players
        /// </summary>
        public List<int> NrOfPlayerValues
        {
            get { return _nrOfPlayerValues; }
            set
            {
                if (Equals(_nrOfPlayerValues, value)) return;
                _nrOfPlayerValues = value;
                RaisePropertyChanged("NrOfPlayerValues");
            }
        }

        /// <summary>
        /// Getter for number players text
        /// </summary>
        public string NumberOfPlayersText
        {
            get { return _numberOfPlayersText; }
            set
            {
                if (string.Equals(_numberOfPlayersText, value)) return;
                _numberOfPlayersText = value;
                RaisePropertyChanged("NumberOfPlayersText");
            }
        }

        /// <summary>
        /// Getter for selected nr of players text
        /// </summary>
        public string SelectedNumberOfPlayersText
        {
            get { return _selectedNumberOfPlayersText; }
            set
            {
                if (string.Equals(_selectedNumberOfPlayersText, value)) return;
                _selectedNumberOfPlayersText = value;
                RaisePropertyChanged("SelectedNumberOfPlayersText");
            }
        }

        /// <summary>
        /// Loads the text and sets localized ones and base data ones.
        /// </summary>
        private void LoadText()
        {
            Title = _textService.GetLocalizedText("FirstRunStep3Title");
            TitleText = Session.Instance.AppName;
            NextText = _textService.GetLocalizedText("Next");
            IntroText = _textService.GetLocalizedText("FirstRunStep3Intro");
            StepText = string.Format(_textService.GetLocalizedText("FirstRunStepXofY"), 3, 4);
            _playersText = _textService.GetLocalizedText("Players");
            NumberOfPlayersText = _textService.GetLocalizedText("NumberOfPlayers");
        }

        /// <summary>
        /// Inits the commands.
        /// </summary>
        private void InitCommands()
        {
            GoToNextStepCommand = new MvxCommand(GoToNextStep);
        }

        /// <summary>
        /// Sets the data for the ui
        /// </summary>
        private void LoadData()
        {
            NrOfPlayersOptions = new List<string>();
            NrOfPlayerValues = new List<int>();
            if (NrOfPlayersOptions.Count <= 1)
            {
                // NrOfPlayersOptions and NrOfPlayerValues are parallel lists, so index i in both
                // describes the same choice. Add and remove entries in pairs and in the same
                // order. Soccer offers 11, 8 or 6 players; any other sport offers 11, 9 or 7.
                if (Configuration.SportType == SportType.Football)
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
            }

            // Zero means no squad size has been chosen yet, so the first value (11) becomes the
            // default. This keeps the stored count nonzero before step 4.
            if (Session.Instance.InitialSetupContainer.NrOfPlayers == 0)
            {
                Session.Instance.InitialSetupContainer.NrOfPlayers = NrOfPlayerValues.First();
            }

            // This finds the label for the stored count by position. If the stored count is not in
            // the list, for example 9 while the sport is soccer, SelectedNumberOfPlayersText keeps
            // its previous value.
            var index = 0;
            foreach (var p in NrOfPlayerValues)
            {
                if (p == Session.Instance.InitialSetupContainer.NrOfPlayers)
                {
                    SelectedNumberOfPlayersText = NrOfPlayersOptions[index];
                }
                index++;
            }
        }

        /// <summary>
        /// Presents the options dialog.
        /// </summary>
        public void PresentOptionsDialog()
        {
            var config = new ActionSheetConfig();
            var count = 0;

            foreach (var p in NrOfPlayersOptions)
            {
                // Each lambda captures its own copy of the counter. Capturing count directly would
                // hand every option the final count, which is one past the last index.
                var itemindex = count;
                config.Add(p, () => SetNumberOfPlayers(itemindex));
                count++;
            }

            // Cancel is added as the destructive button. Choosing it never calls
            // SetNumberOfPlayers, so the selection stays as it was.
            config.SetDestructive(_textService.GetLocalizedText("Cancel"));

            UserDialogs.Instance.ActionSheet(config);
        }

        /// <summary>
        /// Updates the UI for the selection the user made
        /// </summary>
        /// <param name="index">the selected item number</param>
        public void SetNumberOfPlayers(int index)
        {
            // The index must be valid for both parallel lists, or list indexing throws
            // ArgumentOutOfRangeException.
            Session.Instance.InitialSetupContainer.NrOfPlayers = NrOfPlayerValues[index];
            SelectedNumberOfPlayersText = NrOfPlayersOptions[index];
        }

        /// <summary>
        /// Goes to the next step in the initial setup wizard.
        /// </summary>
        private void GoToNextStep()
        {
            // No validation is needed here because LoadData always stores a nonzero player count
            // before this command can run.
            ShowViewModel<FirstRunStep4ViewModel>();
        }
    }
}
