/*
 * Hosts the played-match screen, stack-presented, with three child view models for summary, events
 * and notes. The constructor creates the children, sets the localized title and records a
 * "PostMatch" view with the native resolver service. When navigation supplies an "id",
 * InitFromBundle loads that match once and hands the same fetched Match to all three children.
 * Without an "id", their Match stays unset.
 */
using System;
using System.Collections.Generic;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.MatchService;
using VelmeRex.Core.Services.NativeResolver;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;

namespace VelmeRex.Core.ViewModels.Matches.PlayedMatch
{
    [RequestedPresentation(Section = Section.PlayedMatch, PresentationType = PresentationType.Stack)]
    public class PlayedMatchViewModel : BaseViewModel
    {
        Match _match;

        private PlayedMatchSummaryViewModel _playedMatchSummaryViewModel;
        public PlayedMatchSummaryViewModel PlayedMatchSummaryViewModel
        {
            get { return _playedMatchSummaryViewModel; }
            set
            {
                if (_playedMatchSummaryViewModel == value)
                    return;
                _playedMatchSummaryViewModel = value;
                RaisePropertyChanged("PlayedMatchSummaryViewModel");
            }
        }

        private PlayedMatchEventsViewModel _playedMatchEventsViewModel;
        public PlayedMatchEventsViewModel PlayedMatchEventsViewModel
        {
            get { return _playedMatchEventsViewModel; }
            set
            {
                if (_playedMatchEventsViewModel == value)
                    return;
                _playedMatchEventsViewModel = value;
                RaisePropertyChanged("PlayedMatchEventsViewModel");
            }
        }

        private PlayedMatchNotesViewModel _playedMatchNotesViewModel;
        public PlayedMatchNotesViewModel PlayedMatchNotesViewModel
        {
            get
            { return _playedMatchNotesViewModel; }
            set
            {
                if (_playedMatchNotesViewModel == value)
                    return;
                _playedMatchNotesViewModel = value;
                RaisePropertyChanged("PlayedMatchNotesViewModel");
            }
        }

        public PlayedMatchViewModel()
        {
            // The children exist before InitFromBundle runs, which is where their Match gets
            // assigned. This class never calls the summary child's LoadData.
            PlayedMatchSummaryViewModel = new PlayedMatchSummaryViewModel();
            PlayedMatchEventsViewModel = new PlayedMatchEventsViewModel();
            PlayedMatchNotesViewModel = new PlayedMatchNotesViewModel();
            LoadText();
            TrackView();
        }

        private void TrackView()
        {
            Mvx.Resolve<INativeResolverService>().TrackView("PostMatch");
        }

        private void LoadText()
        {
            var textService = Mvx.Resolve<ITextService>();

            Title = textService.GetLocalizedText("PlayedMatch");
        }

        protected override void InitFromBundle(IMvxBundle parameters)
        {
            base.InitFromBundle(parameters);

            // The bundle value goes through Convert.ToInt32, so a non-numeric id throws a
            // FormatException before any child is touched.
            if (parameters.Data.ContainsKey("id"))
            {
                var matchService = Mvx.Resolve<IMatchService>();
                _match = matchService.GetMatch(Convert.ToInt32(parameters.Data["id"]));
                // Match is assigned here, ahead of any summary work, because that child's LoadData
                // and mail methods all read it.
                PlayedMatchSummaryViewModel.Match = _match;
                PlayedMatchEventsViewModel.Match = _match;
                PlayedMatchNotesViewModel.Match = _match;
            }
        }
    }
}
