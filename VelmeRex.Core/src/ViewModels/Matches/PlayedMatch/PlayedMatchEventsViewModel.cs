/*
 * Shows the logged events of one match on a detail screen. The caller sets Match and then calls
 * LoadData, which fetches that match's events from the match play service and marks each one to
 * render at its large size.
 */
using System.Collections.Generic;
using Cirrious.CrossCore;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.MatchPlayService;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;

namespace VelmeRex.Core.ViewModels.Matches.PlayedMatch
{
    public class PlayedMatchEventsViewModel : BaseViewModel
    {
        private Match _match;
        private List<MatchEvent> _matchEvents;

        /// <summary>
        /// Only the localized title is set here; the events are loaded later in LoadData.
        /// </summary>
        public PlayedMatchEventsViewModel()
        {
            var textService = Mvx.Resolve<ITextService>();
            Title = textService.GetLocalizedText("MatchLog");
        }

        #region MVVM Members

        public Match Match
        {
            get { return _match; }
            set
            {
                if (_match == value) return;
                _match = value;
                RaisePropertyChanged("Match");
            }
        }

        public List<MatchEvent> MatchEvents
        {
            get { return _matchEvents; }
            set
            {
                if (_matchEvents == value) return;
                _matchEvents = value;
                RaisePropertyChanged("MatchEvents");
            }
        }
        #endregion MVVM Members

        public void LoadData()
        {
            var service = Mvx.Resolve<IMatchPlayService>();
            MatchEvents = service.GetMatchEvents(Match);

            // The flag is set after MatchEvents is assigned, on the same event objects that the
            // list already holds.
            foreach (var matchEvent in MatchEvents)
            {
                matchEvent.RenderLargeSize = true;
            }
        }
    }
}
