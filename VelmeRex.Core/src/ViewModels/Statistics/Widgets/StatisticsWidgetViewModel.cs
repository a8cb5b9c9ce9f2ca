/*
 * Backs one chart widget on a statistics screen, where StatisticsType chooses which statistics to
 * fetch and which plot model to build from them. LoadData runs the fetch inside a Task.Run. For
 * the chosen type it sets the no-data text, the data list, the no-data flag and the OxyPlot model,
 * in that order. GoToDetails passes the title and both type values on to the details screen as
 * strings. StatisticsType has to be set before LoadData, because the switch reads it when the task
 * runs.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using OxyPlot;
using VelmeRex.Core.Models.Statistics;
using VelmeRex.Core.Services.Statistics.Data;
using VelmeRex.Core.Services.Statistics.PlotModels;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;

namespace VelmeRex.Core.ViewModels.Statistics.Widgets
{
    /// <summary>
    /// Derives from MvxViewModel directly and declares its own Title, unlike the BaseViewModel
    /// screens.
    /// </summary>
    public class StatisticsWidgetViewModel : MvxViewModel, IWidgetViewModel
    {
        private readonly IStatisticsService _statisticsService;
        private readonly IPlotModelsService _plotModelsService;

        public StatisticsWidgetViewModel()
        {
            _statisticsService = Mvx.Resolve<IStatisticsService>();
            _plotModelsService = Mvx.Resolve<IPlotModelsService>();
            LoadText();
        }

        #region MVVM Members
        private string _title;
        public string Title
        {
            get { return _title; }
            set
            {
                if (string.Equals(_title, value)) return;
                _title = value;
                RaisePropertyChanged("Title");
            }
        }

        private string _buttonText;
        public string ButtonText
        {
            get { return _buttonText; }
            set
            {
                if (string.Equals(_buttonText, value)) return;
                _buttonText = value;
                RaisePropertyChanged("ButtonText");
            }
        }

        /// <summary>
        /// LoadData never reads this value; GoToDetails is the only code that forwards it.
        /// </summary>
        private PlotModelType _plotModelType;
        public PlotModelType PlotModelType
        {
            get { return _plotModelType; }
            set
            {
                if (_plotModelType == value) return;
                _plotModelType = value;
                RaisePropertyChanged("PlotModelType");
            }
        }

        private PlotModel _plotModel;
        public PlotModel PlotModel
        {
            get { return _plotModel; }
            set
            {
                if (_plotModel == value) return;
                _plotModel = value;
                RaisePropertyChanged("PlotModel");
            }
        }

        private StatisticsType _statisticsType;
        public StatisticsType StatisticsType
        {
            get { return _statisticsType; }
            set
            {
                if (_statisticsType == value) return;
                _statisticsType = value;
                RaisePropertyChanged("StatisticsType");
            }
        }

        /// <summary>
        /// Four of the five statistics types fill this list, while Cards fills CardStats instead,
        /// and for Cards NoData is judged from CardStats.
        /// </summary>
        private List<MatchStatistics> _statistics;

        public List<MatchStatistics> Statistics
        {
            get { return _statistics; }
            set
            {
                if (_statistics == value) return;
                _statistics = value;
                RaisePropertyChanged("Statistics");
            }
        }

        private List<CardStatistics> _cardStats;
        public List<CardStatistics> CardStats
        {
            get { return _cardStats; }
            set
            {
                if (_cardStats == value) return;
                _cardStats = value;
                RaisePropertyChanged("CardStats");
            }
        }

        private string _noDataText;
        public string NoDataText
        {
            get { return _noDataText; }
            set
            {
                if (string.Equals(_noDataText, value)) return;
                _noDataText = value;
                RaisePropertyChanged("NoDataText");
            }
        }

        private bool _noData;
        public bool NoData
        {
            get { return _noData; }
            set
            {
                if (_noData == value) return;
                _noData = value;
                RaisePropertyChanged("NoData");
            }
        }
        #endregion MVVM Members

        private void LoadText()
        {
        }

        public async Task LoadData()
        {
            var service = Mvx.Resolve<ITextService>();
            // Because the switch runs inside Task.Run, the property setters and their change
            // notifications run on a thread-pool thread rather than on the caller's thread.
            await Task.Run(() =>
            {
                // A StatisticsType outside these five cases leaves every property unchanged.
                switch (StatisticsType)
                {
                    case StatisticsType.MatchResults:
                        NoDataText = service.GetLocalizedText("StatsMatchesNoData");
                        // Match results feed a pie model, Cards a stacked column model and the
                        // other three types plain column models. The second argument to
                        // GetColumnModel is true only for Attendance.
                        Statistics = _statisticsService.GetPlayedMatchStatistics(null);
                        // NoData is set before PlotModel, so the flag is already current when the
                        // new model is raised.
                        NoData = (Statistics.Count == 0);
                        PlotModel = _plotModelsService.GetPieModel(Statistics);
                        break;

                    case StatisticsType.TopScorers:
                        NoDataText = service.GetLocalizedText("StatsGoalsNoData");
                        Statistics = _statisticsService.GetTopScorers(null, 3, false);
                        NoData = (Statistics.Count == 0);
                        PlotModel = _plotModelsService.GetColumnModel(Statistics, false);
                        break;

                    case StatisticsType.Attendance:
                        NoDataText = service.GetLocalizedText("StatsNoDataAvailable");
                        Statistics = _statisticsService.GetPresence(null, 3);
                        NoData = (Statistics.Count == 0);
                        PlotModel = _plotModelsService.GetColumnModel(Statistics, true);
                        break;

                    case StatisticsType.Cards:
                        NoDataText = service.GetLocalizedText("StatsCardsNoData");
                        CardStats = _statisticsService.GetCards(null, 3);
                        NoData = (CardStats.Count == 0);
                        PlotModel = _plotModelsService.GetColumnStackModel(CardStats);
                        break;

                    case StatisticsType.Assists:
                        NoDataText = service.GetLocalizedText("StatsAssistsNoData");
                        Statistics = _statisticsService.GetAssists(null, 3);
                        NoData = (Statistics.Count == 0);
                        PlotModel = _plotModelsService.GetColumnModel(Statistics, false);
                        break;
                }
                
            });
        }

        /// <summary>
        /// Enum values are sent as their integer text, because the bundle carries strings. For
        /// example, a type whose value is 2 is sent as "2".
        /// </summary>
        public void GoToDetails()
        {
            var bundle = new MvxBundle();
            bundle.Data.Add("Title", Title);
            bundle.Data.Add("PlotModelType", string.Empty + (int)(PlotModelType));
            bundle.Data.Add("StatsType", string.Empty + (int)(StatisticsType));

            ShowViewModel<StatisticsDetailsViewModel>(bundle);
        }
    }
}
