/*
 * Backs a modally presented card statistics page. The constructor resolves the statistics, plot
 * model and player services and sets the button label. InitFromBundle then takes an optional
 * title, loads and sorts the cards, and builds a stacked column plot from that sorted list. It
 * loads the team last and copies player Ids onto cards by matching names. The services must be
 * resolved before InitFromBundle runs, because it uses all three.
 */
using System.Collections.Generic;
using VelmeRex.Core.ViewModels;
using VelmeRex.Core.Models;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.CrossCore;
using VelmeRex.Core.Services.Statistics.Data;
using VelmeRex.Core.Models.Statistics;
using OxyPlot;
using VelmeRex.Core.Services.Statistics.PlotModels;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.ViewModels.Base;
using VelmeRex.Core.Services.PlayerService;

namespace VelmeRex.Core.ViewModels.Statistics
{
    //
    /// This ViewModel class contain logic code of the card statistics page
    /// Nothing is logged at this level
    //
    [RequestedPresentation(Section = Section.Main, PresentationType = PresentationType.Modal)]
    public class CardStatisticsViewModel: BaseViewModel
    {
        #pragma warning disable

        //
        // Public Variables
        //

        public List<CardStatistics> CardStatistics {
            get { return _cardStatistics; }
            set {
                // This is a reference comparison. Assigning the same list instance, even after
                // changing its contents, raises no notification.
                if (_cardStatistics == value) return;
                _cardStatistics = value;
                RaisePropertyChanged ("CardStatistics");
            }
        } private List<CardStatistics> _cardStatistics;

        public PlotModel DetailPlotModel {
            get { return _detailPlotModel; }
            set {
                if (_detailPlotModel == value) return;
                _detailPlotModel = value;
                RaisePropertyChanged ("DetailPlotModel");
            }
        } private PlotModel _detailPlotModel;

        public string ButtonText {
            get { return _buttonText; }
            set {
                if (_buttonText == value) return;
                _buttonText = value;
                RaisePropertyChanged ("ButtonText");
            }
        } private string _buttonText;

        public List<Player> Players {
            get { return _players; }
            set {
                if (_players == value) return;
                _players = value;
                RaisePropertyChanged ("Players");
            }
        } private List<Player> _players;

        //
        // Services
        //

        private readonly IPlayerService _playerService;
        private readonly IPlotModelsService _plotModelsService;
        private readonly IStatisticsService _statisticsService;

        //
        // Public Methods
        //

        public CardStatisticsViewModel()
        {
            _statisticsService = Mvx.Resolve<IStatisticsService> ();
            _plotModelsService = Mvx.Resolve<IPlotModelsService> ();
            _playerService = Mvx.Resolve<IPlayerService> ();
            LoadText ();
        }

        /// <summary>
        /// Each step below writes the bindable properties in order, so the plot and the player
        /// matching both see the sorted card list.
        /// </summary>
        protected override void InitFromBundle (IMvxBundle parameters)
        {
            base.InitFromBundle(parameters);
            // Title is only replaced when the bundle carries the key. Otherwise it keeps whatever
            // value it already had.
            if (parameters.Data.ContainsKey ("Title")) {
                Title = parameters.Data ["Title"];
            }
            // GetCards receives null and -1 exactly as written. Its result is sorted before being
            // exposed, so the list and the plot share one order.
            CardStatistics = _statisticsService.SortCards(_statisticsService.GetCards(null, -1));
            // The plot is built before the loop below sets PlayerId, so it is built from cards
            // that do not yet carry those Ids.
            DetailPlotModel = _plotModelsService.GetColumnStackModel(CardStatistics);
            Players = _playerService.GetTeam ();
            // Compares every card with every player, so 10 cards and 5 players make 50
            // comparisons. Names are matched with exact, case-sensitive string equality. A card
            // with no matching player keeps its PlayerId, and if several players share a name, the
            // last one in the list wins. The cards are changed in place, which raises no property
            // notification.
            foreach (CardStatistics card in CardStatistics) {
                foreach (Player player in Players) {
                    if (card.PlayerName == player.Name) {
                        card.PlayerId=player.Id;
                    }
                }
            }
        }

        //
        // Private Methods
        //

        private void LoadText()
        {
            // A fixed literal, unlike the settings page, which takes its labels from the text
            // service.
            ButtonText = "Share";
        }

    }
}
