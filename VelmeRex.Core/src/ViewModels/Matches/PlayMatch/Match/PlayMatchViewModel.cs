/*
 * Hosts the play-match screen and wires its three tabs together. The input, tactics and notes view
 * models are created in the constructor. InitFromBundle then loads the match named by the
 * navigation id and hands that same Match instance to each child. The input view model also gets a
 * back reference to this parent. UpdateMinute forwards a minute into the notes view model so that
 * new notes carry it. Leaving the screen goes through HandleBackPressed, which asks for
 * confirmation before closing.
 */
using System;
using System.Threading.Tasks;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.MatchService;
using VelmeRex.Core.Services.NativeResolver;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;
using Acr.UserDialogs;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using VelmeRex.Core.Infrastructure;

using PresentationType = VelmeRex.Core.Infrastructure.PresentationType;

namespace VelmeRex.Core.ViewModels.Matches.PlayMatch.Match
{
    [RequestedPresentation(Section = Section.MatchAction, PresentationType = PresentationType.Stack)]
    public class PlayMatchViewModel : BaseViewModel
    {
        private readonly IMatchService _matchService;
        private readonly ITextService _textService;
        private PlayMatchInputViewModel _playMatchInputViewModel;
        private PlayMatchTacticsViewModel _playMatchTacticsViewModel;
        private PlayMatchNotesViewModel _playMatchNotesViewModel;
        private string _exitTitle;
        private string _exitMessage;
        private VelmeRex.Core.Models.Match _match;

        /// <summary>
        /// The children are built here, before InitFromBundle runs, so InitFromBundle can assign to
        /// them without null checks. The view is tracked once per construction, under MatchPlay.
        /// </summary>
        public PlayMatchViewModel()
        {
            _matchService = Mvx.Resolve<IMatchService>();
            _textService = Mvx.Resolve<ITextService>();

            PlayMatchTacticsViewModel = new PlayMatchTacticsViewModel();
            PlayMatchInputViewModel = new PlayMatchInputViewModel();
            PlayMatchNotesViewModel = new PlayMatchNotesViewModel();

            LoadText();

            TrackView();
        }
        
        public PlayMatchInputViewModel PlayMatchInputViewModel
        {
            get { return _playMatchInputViewModel; }
            set 
            {
                if (_playMatchInputViewModel == value)
                {
                    return;
                }
                _playMatchInputViewModel = value;
                RaisePropertyChanged("PlayMatchInputViewModel");
            }
        }

        public PlayMatchTacticsViewModel PlayMatchTacticsViewModel
        {
            get { return _playMatchTacticsViewModel; }
            set 
            {
                if (_playMatchTacticsViewModel == value)
                {
                    return;
                }
                _playMatchTacticsViewModel = value;
                RaisePropertyChanged("PlayMatchTacticsViewModel");
            }
        }

        public PlayMatchNotesViewModel PlayMatchNotesViewModel
        {
            get { return _playMatchNotesViewModel; }
            set 
            {
                if (_playMatchNotesViewModel == value)
                {
                    return;
                }
                _playMatchNotesViewModel = value;
                RaisePropertyChanged("PlayMatchNotesViewModel");
            }
        }

        /// <summary>
        /// This is private, so only HandleBackPressed reads it; its value is loaded in LoadText.
        /// </summary>
        private string ExitTitle
        {
            get { return _exitTitle; }
            set 
            {
                if (string.Equals(_exitTitle, value))
                {
                    return;
                }
                _exitTitle = value;
                RaisePropertyChanged("ExitTitle");
            }
        }

        private string ExitMessage
        {
            get { return _exitMessage; }
            set 
            {
                if (string.Equals(_exitMessage, value))
                {
                    return;
                }
                _exitMessage = value;
                RaisePropertyChanged("ExitMessage");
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
                RaisePropertyChanged("Match");
            }
        }

        private void TrackView()
        {
            Mvx.Resolve<INativeResolverService>().TrackView("MatchPlay");
        }

        private void LoadText()
        {
            Title = _textService.GetLocalizedText("PlayMatch");
            ExitTitle = _textService.GetLocalizedText("PlayMatchExitConfirmTitle");
            ExitMessage = _textService.GetLocalizedText("PlayMatchExitConfirmMessage");
        }

        /// <summary>
        /// Without an id key nothing is loaded, and Match stays null for this screen and all its
        /// children. Convert.ToInt32 parses the stored value: "12" selects match 12, but "abc"
        /// throws FormatException.
        /// </summary>
        protected override void InitFromBundle(IMvxBundle parameters)
        {
            base.InitFromBundle(parameters);

            //Load match
            if (parameters.Data.ContainsKey("id"))
            {
                Match = _matchService.GetMatch(Convert.ToInt32(parameters.Data["id"]));

                // The order matters here: the input child receives its parent and Match before its
                // LoadData runs.
                PlayMatchInputViewModel.PlayMatchViewModel = this;
                PlayMatchInputViewModel.Match = Match;
                PlayMatchInputViewModel.LoadData();

                // The line-up widget is loaded straight away. The notes child below only receives
                // Match; its LoadData is not called here, so its Notes stays null until that call
                // is made.
                PlayMatchTacticsViewModel.MatchLineUpWidgetViewModel.Match = Match;
                PlayMatchTacticsViewModel.MatchLineUpWidgetViewModel.LoadData();

                PlayMatchNotesViewModel.Match = Match;
            }
        }

        /// <summary>
        /// This only touches the notes child: the value becomes the Minute stamped on each note
        /// added afterwards.
        /// </summary>
        public void UpdateMinute(int minute)
        {
            PlayMatchNotesViewModel.Minute = minute;
        }

        /// <summary>
        /// If the user confirms, the screen closes and the method returns true. If they cancel, it
        /// returns false and the screen stays open.
        /// </summary>
        public async Task<bool> HandleBackPressed()
        {
            if (await UserDialogs.Instance.ConfirmAsync(ExitMessage, ExitTitle))
            {
				Close(this);
                return true;
            }
            
            return false;
        }
    }
}
