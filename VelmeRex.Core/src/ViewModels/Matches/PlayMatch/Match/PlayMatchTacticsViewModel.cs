/*
 * Backs the tactics tab of a match being played. It creates its own line-up widget view model and
 * sets a localized title. The widget starts with no match: PlayMatchViewModel assigns the widget's
 * Match and then calls its LoadData once the match is known.
 */
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;
using VelmeRex.Core.ViewModels.Matches.PlayMatch.Widgets;
using Cirrious.CrossCore;

namespace VelmeRex.Core.ViewModels.Matches.PlayMatch.Match
{
    public class PlayMatchTacticsViewModel : BaseViewModel
    {
        private readonly ITextService _textService;
        private MatchLineUpWidgetViewModel _matchLineUpWidgetViewModel;

        public PlayMatchTacticsViewModel()
        {
            _textService = Mvx.Resolve<ITextService>();

            // The widget is created here so that the parent can reach it through this property
            // before any match is loaded.
            MatchLineUpWidgetViewModel = new MatchLineUpWidgetViewModel();

            LoadText();
        }

        public MatchLineUpWidgetViewModel MatchLineUpWidgetViewModel
        {
            get { return _matchLineUpWidgetViewModel; }
            set 
            {
                if (_matchLineUpWidgetViewModel == value)
                {
                    return;
                }
                _matchLineUpWidgetViewModel = value;
                RaisePropertyChanged("MatchLineUpWidgetViewModel");
            }
        }

        private void LoadText()
        {
            Title = _textService.GetLocalizedText("Tactics");
        }
    }
}
