/*
 * Shows the line-up for one match and saves it when the user finishes preparation. The constructor
 * creates a MatchLineUpWidgetViewModel, binds DoneCommand, and loads the title, button text and
 * view tracking. InitFromBundle then loads the match from the "id" navigation value and hands the
 * same match to the widget. Both finishing paths save the widget's line-up only when it reports
 * EnoughPlayers, and both then close the screen. MarkPreparationComplete also tells the match play
 * service that preparation is complete and records an event. OnDone, which DoneCommand runs, does
 * neither.
 */
using System;
using System.Windows.Input;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.MatchPlayService;
using VelmeRex.Core.Services.MatchService;
using VelmeRex.Core.Services.NativeResolver;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;
using VelmeRex.Core.ViewModels.Matches.PlayMatch.Widgets;

namespace VelmeRex.Core.ViewModels.Matches.PlayMatch
{
    [RequestedPresentation(Section = Section.MatchAction, PresentationType = PresentationType.Stack)]
    public class MatchPreparationViewModel : BaseViewModel
    {
        private readonly IMatchPlayService _matchPlayService;
        private readonly IMatchService _matchService;
        private readonly ITextService _textService;
        /// <summary>
        /// Child view model for the line-up; it is created once in the constructor and receives the
        /// match in InitFromBundle.
        /// </summary>
        private MatchLineUpWidgetViewModel _matchLineUpWidgetViewModel;
        private string _buttonText;
        /// <summary>
        /// Loaded match; null until InitFromBundle finds an "id".
        /// </summary>
        private Models.Match _match;
        private ICommand _doneCommand;

        public MatchPreparationViewModel()
        {
            this._matchService = Mvx.Resolve<IMatchService>();
            this._matchPlayService = Mvx.Resolve<IMatchPlayService>();
            this._textService = Mvx.Resolve<ITextService>();

            this.MatchLineUpWidgetViewModel = new MatchLineUpWidgetViewModel();
            // Binds the button to OnDone, not to MarkPreparationComplete.
            this.DoneCommand = new MvxCommand(this.OnDone);

            this.LoadText();
            this.TrackView();
        }

        public MatchLineUpWidgetViewModel MatchLineUpWidgetViewModel
        {
            get { return this._matchLineUpWidgetViewModel; }
            set
            {
                if (this._matchLineUpWidgetViewModel == value)
                {
                    return;
                }
                this._matchLineUpWidgetViewModel = value;
                this.RaisePropertyChanged("MatchLineUpWidgetViewModel");
            }
        }

        public string ButtonText
        {
            get { return this._buttonText; }
            set
            {
                // Ordinal comparison, so two strings that differ only in case still count as a
                // change and raise ButtonText.
                if (string.Equals(this._buttonText, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._buttonText = value;
                this.RaisePropertyChanged("ButtonText");
            }
        }

        public Models.Match Match
        {
            get { return this._match; }
            set
            {
                if (this._match == value)
                {
                    return;
                }
                this._match = value;
                this.RaisePropertyChanged("Match");
            }
        }

        public ICommand DoneCommand
        {
            get { return this._doneCommand; }
            set
            {
                if (this._doneCommand == value)
                {
                    return;
                }
                this._doneCommand = value;
                this.RaisePropertyChanged("DoneCommand");
            }
        }

        private void TrackView()
        {
            Mvx.Resolve<INativeResolverService>().TrackView("FirstRun2");
        }

        protected override void InitFromBundle(IMvxBundle parameters)
        {
            base.InitFromBundle(parameters);

            if (parameters.Data.ContainsKey("id"))
            {
                // Match is set before the widget receives it, so both hold the same instance. A
                // non-numeric "id" makes Convert.ToInt32 throw.
                this.Match = this._matchService.GetMatch(System.Convert.ToInt32(parameters.Data["id"]));
                this.MatchLineUpWidgetViewModel.Match = this.Match;
            }
        }

        /// <summary>
        /// Marks preparation as done, saves the line-up when the widget has enough players, and
        /// closes the screen.
        /// </summary>
        public void MarkPreparationComplete()
        {
            // With too few players the line-up is not saved, yet preparation is still marked
            // complete below.
            if (this.MatchLineUpWidgetViewModel.EnoughPlayers)
            {
                this.MatchLineUpWidgetViewModel.Save();
            }
            // Passes Match as it was loaded from the bundle, which stays null if no "id" was
            // given.
            this._matchPlayService.MarkMatchPreparationComplete(this.Match);
            Mvx.Resolve<INativeResolverService>().TrackEvent("CompleteMatchActionStep2", string.Empty);

            this.Close(this);
        }

        private void LoadText()
        {
            this.Title = this._textService.GetLocalizedText("Preparation");
            this.ButtonText = this._textService.GetLocalizedText("Done");
        }

        private void OnDone()
        {
            // A line-up below EnoughPlayers is dropped without notice, and the screen still
            // closes.
            if (this.MatchLineUpWidgetViewModel.EnoughPlayers)
            {
                this.MatchLineUpWidgetViewModel.Save();
            }
            this.Close(this);
        }
    }
}
