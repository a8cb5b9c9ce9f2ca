/*
 * Detail screen for one statistics category and its chart. The constructor resolves the text,
 * statistics and plot services from the Mvx container, loads the localized labels and records a
 * view. InitFromBundle then reads the navigation parameters, builds the match-type options from
 * those labels and calls LoadData. LoadData picks a statistics query by StatisticsType, filtered
 * by MatchType, sets NoData from the result, then builds DetailPlotModel by PlotModelType from the
 * list that query filled. Each property setter skips the notification when the value is unchanged:
 * reference equality for lists and models, string.Equals for strings and Nullable.Equals for
 * MatchType.
 */
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using OxyPlot;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using VelmeRex.Core.Models.Statistics;
using VelmeRex.Core.Services.NativeResolver;
using VelmeRex.Core.Services.Statistics.Data;
using VelmeRex.Core.Services.Statistics.PlotModels;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;
using System;
using System.Collections.Generic;

namespace VelmeRex.Core.ViewModels.Statistics
{
    [RequestedPresentation(Section = Section.Main, PresentationType = PresentationType.Stack)]
    public class StatisticsDetailsViewModel : BaseViewModel
    {
        private readonly IStatisticsService _statisticsService;
        private readonly IPlotModelsService _plotModelsService;
        private readonly ITextService _textService;

        #region properties
        /// <summary>
        /// Filled by every statistics type except Cards, and read by the pie and column charts.
        /// </summary>
        private List<MatchStatistics> _detailStatistics;
        public List<MatchStatistics> DetailStatistics {
            get
            {
                return _detailStatistics;
            }
            set
            {
                if (_detailStatistics == value)
                    return;

                _detailStatistics = value;

                RaisePropertyChanged("DetailStatistics");
            }
        }
        

        private PlotModel _detailPlotModel;
        public PlotModel DetailPlotModel
        {
            get
            {
                return _detailPlotModel;
            }
            set
            {
                if (_detailPlotModel == value)
                    return;

                _detailPlotModel = value;

                RaisePropertyChanged("DetailPlotModel");
            }
        }


        private string _buttonText;
        public string ButtonText
        {
            get
            {
                return _buttonText;
            }
            set
            {
                if (string.Equals(_buttonText, value))
                    return;

                _buttonText = value;

                RaisePropertyChanged("ButtonText");
            }
        }

        /// <summary>
        /// Chooses which chart LoadData builds; it comes from the PlotModelType bundle entry, else
        /// it keeps the enum's default value.
        /// </summary>
        private PlotModelType _plotModelType;
        public PlotModelType PlotModelType
        {
            get
            {
                return _plotModelType;
            }
            set
            {
                if (_plotModelType == value)
                    return;

                _plotModelType = value;

                RaisePropertyChanged("PlotModelType");
            }
        }

        private int _filterIndex;
        public int FilterIndex
        {
            get
            {
                return _filterIndex;
            }
            set
            {
                if (_filterIndex == value)
                    return;

                _filterIndex = value;

                RaisePropertyChanged("FilterIndex");
            }
        }

        /// <summary>
        /// Private, set only from the StatsType bundle entry; it picks the query in LoadData and
        /// whether the column chart gets the attendance flag.
        /// </summary>
        private StatisticsType _statisticsType;
        private StatisticsType StatisticsType
        {
            get
            {
                return _statisticsType;
            }
            set
            {
                if (_statisticsType == value)
                    return;

                _statisticsType = value;

                RaisePropertyChanged("StatisticsType");
            }
        }


        /// <summary>
        /// Filled only when StatisticsType is Cards, and read only by the column stack chart.
        /// </summary>
        private List<CardStatistics> _cardStatistics;
        private List<CardStatistics> CardStatistics
        {
            get
            {
                return _cardStatistics;
            }
            set
            {
                if (_cardStatistics == value)
                    return;

                _cardStatistics = value;

                RaisePropertyChanged("CardStatistics");
            }
        }

        /// <summary>
        /// Built in InitFromBundle in the order All, Competition, Friendly and, for football only,
        /// Cup.
        /// </summary>
        private List<string> _matchTypeOptions;
        public List<string> MatchTypeOptions
        {
            get
            {
                return _matchTypeOptions;
            }
            set
            {
                if (_matchTypeOptions == value)
                    return;

                _matchTypeOptions = value;

                RaisePropertyChanged("MatchTypeOptions");
            }
        }

        private string _matchesText;
        public string MatchesText {
            get
            {
                return _matchesText;
            }
            set
            {
                if (string.Equals(_matchesText, value))
                    return;

                _matchesText = value;

                RaisePropertyChanged("MatchesText");
            }
        }

        private string _allText;
        public string AllText
        {
            get
            {
                return _allText;
            }
            set
            {
                if (string.Equals(_allText, value))
                    return;

                _allText = value;

                RaisePropertyChanged("AllText");
            }
        }

        private string _friendlyText;
        public string FriendlyText
        {
            get
            {
                return _friendlyText;
            }
            set
            {
                if (string.Equals(_friendlyText, value))
                    return;

                _friendlyText = value;

                RaisePropertyChanged("FriendlyText");
            }
        }


        private string _competitionText;
        public string CompetitionText
        {
            get
            {
                return _competitionText;
            }
            set
            {
                if (string.Equals(_competitionText, value))
                    return;

                _competitionText = value;

                RaisePropertyChanged("CompetitionText");

            }
        }

        private string _cupText;
        public string CupText
        {
            get
            {
                return _cupText;
            }
            set
            {
                if (string.Equals(_cupText, value))
                    return;

                _cupText = value;

                RaisePropertyChanged("CupText");

            }
        }

        /// <summary>
        /// Passed unchanged to every statistics query. Setting it does not reload anything, so
        /// LoadData has to be called again to refresh the lists and the chart.
        /// </summary>
        private MatchType? _matchType;
        public MatchType? MatchType
        {
            get
            {
                return _matchType;
            }
            set
            {
                if (Nullable.Equals(_matchType, value))
                    return;

                _matchType = value;
                RaisePropertyChanged("MatchType");
            }
        }

        private string _noDataText;
        public string NoDataText
        {
            get
            {
                return _noDataText;
            }
            set
            {
                if (string.Equals(_noDataText, value))
                    return;

                _noDataText = value;
                RaisePropertyChanged("NoDataText");
            }
        }

        /// <summary>
        /// Derived in LoadData from the count of whichever list the current StatisticsType filled.
        /// </summary>
        private bool _noData;
        public bool NoData
        {
            get
            {
                return _noData;
            }
            set
            {
                if (_noData == value)
                    return;

                _noData = value;

                RaisePropertyChanged("NoData");
            }
        }

        #endregion

        #region constructor
        public StatisticsDetailsViewModel()
        {
            // _textService must be resolved before LoadText runs, and LoadText must run before
            // InitFromBundle, which copies the label texts into MatchTypeOptions.
            _textService = Mvx.Resolve<ITextService>();
            _statisticsService = Mvx.Resolve<IStatisticsService>();
            _plotModelsService = Mvx.Resolve<IPlotModelsService>();

            LoadText();
            TrackView();
        }
        #endregion

        #region private methods
        private void TrackView()
        {
            Mvx.Resolve<INativeResolverService>().TrackView("StatisticsDetails");
        }
        #endregion

        #region public methods
        protected override void InitFromBundle(IMvxBundle parameters)
        {
            base.InitFromBundle(parameters);

            // Bundle values are strings; Convert.ToInt32 turns "3" into 3, which is then cast to
            // the enum. A non-numeric value throws FormatException, and a missing key leaves the
            // default.
            if (parameters.Data.ContainsKey("StatsType"))
            {
                StatisticsType = (StatisticsType)Convert.ToInt32(parameters.Data["StatsType"]);
            }

            if (parameters.Data.ContainsKey("Title"))
                Title = parameters.Data["Title"];

            if (parameters.Data.ContainsKey("PlotModelType"))
            {
                PlotModelType = (PlotModelType)Convert.ToInt32(parameters.Data["PlotModelType"]);
            }

            // Only the assignment raises MatchTypeOptions; the Adds that follow do not notify, so
            // the list is complete before LoadData runs but bindings see it through the first
            // notification.
            MatchTypeOptions = new List<string>();
            MatchTypeOptions.Add(AllText);
            MatchTypeOptions.Add(CompetitionText);
            MatchTypeOptions.Add(FriendlyText);
            if (Configuration.SportType == SportType.Football)
            {
                MatchTypeOptions.Add(CupText);
            }

            // Runs last, once StatisticsType, PlotModelType and the options have been set from the
            // bundle.
            LoadData();
        }

        public void LoadData()
        {
            // There is no default case, so a type not listed leaves both lists and NoData as they
            // were.
            switch (StatisticsType)
            {
                case StatisticsType.MatchResults:
                    DetailStatistics = _statisticsService.GetPlayedMatchStatistics(MatchType);
                    NoData = DetailStatistics.Count == 0;
                    break;
                case StatisticsType.TopScorers:
                    DetailStatistics = _statisticsService.GetTopScorers(MatchType, -1, false);
                    NoData = DetailStatistics.Count == 0;
                    break;
                case StatisticsType.Attendance:
                    DetailStatistics = _statisticsService.GetPresence(MatchType, -1);
                    NoData = DetailStatistics.Count == 0;
                    break;
                case StatisticsType.Cards:
                    CardStatistics = _statisticsService.GetCards(MatchType, -1);
                    NoData = CardStatistics.Count == 0;
                    break;
                case StatisticsType.Assists:
                    DetailStatistics = _statisticsService.GetAssists(MatchType, -1);
                    NoData = DetailStatistics.Count == 0;
                    break;
            }

            // The chart reads whichever list the first switch filled: pie and column use
            // DetailStatistics and column stack uses CardStatistics. PlotModelType therefore has
            // to fit the list that StatisticsType produces.
            switch (PlotModelType)
            {
                case PlotModelType.PieChart:
                    DetailPlotModel = _plotModelsService.GetPieModel(DetailStatistics);
                    break;
                case PlotModelType.Columm:
                    // The second argument is true only for attendance statistics.
                    DetailPlotModel = _plotModelsService.GetColumnModel(DetailStatistics, StatisticsType == StatisticsType.Attendance);
                    break;
                case PlotModelType.ColumnStack:
                    DetailPlotModel = _plotModelsService.GetColumnStackModel(CardStatistics);
                    break;
            }
        }


        private void LoadText()
        {
            MatchesText = _textService.GetLocalizedText("Matches");
            ButtonText = "@@PLACE";
            // Label texts come from the text service by key; MatchTypeOptions later reuses
            // AllText, CompetitionText, FriendlyText and CupText.
            NoDataText = _textService.GetLocalizedText("StatsNoDataAvailable");
            AllText = _textService.GetLocalizedText("All");
            CupText = _textService.GetLocalizedText("Cup");
            FriendlyText = _textService.GetLocalizedText("Friendly");
            CompetitionText = _textService.GetLocalizedText("Competition");
        }

        #endregion
    }
}
