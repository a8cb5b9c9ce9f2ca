/*
 * Builds the statistics screen as a fixed list of five chart widgets, each pairing a localized
 * title and the shared "Details" button text with a chart kind and the statistic it shows. The
 * constructor resolves the text service, sets the title, then builds the widgets, so the service
 * must exist before either step. TrackView reports the screen to the native resolver service under
 * the name "Statistics".
 */
using System.Collections.Generic;

using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using VelmeRex.Core.Models.Statistics;
using VelmeRex.Core.Models.ViewModels;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;
using VelmeRex.Core.ViewModels.Matches;
using VelmeRex.Core.ViewModels.Statistics.Widgets;

using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Plugins.Messenger;
using VelmeRex.Core.Services.NativeResolver;
using OxyPlot;


namespace VelmeRex.Core.ViewModels.Statistics
{
	[RequestedPresentation(Section = Section.Main, PresentationType = PresentationType.Stack)]
	public class StatisticsViewModel
		: BaseViewModel
	{
		private readonly ITextService _textService;

		public StatisticsViewModel()
		{
			this._textService = Mvx.Resolve<ITextService>();

			this.LoadText();
			this.SetWidgets();
		}

		/// <summary>
		/// Typed as the base MvxViewModel so bindings see general view models; every entry created
		/// here is a StatisticsWidgetViewModel.
		/// </summary>
		private List<MvxViewModel> _widgets;
		public List<MvxViewModel> Widgets
		{
			get { return _widgets; }
			set
			{
				if (_widgets == value)
				{
					return;
				}

				_widgets = value;
				this.RaisePropertyChanged("Widgets");
			}
		}

		private void LoadText()
		{
			this.Title = this._textService.GetLocalizedText("Statistics");
		}

		public void TrackView()
		{
			Mvx.Resolve<INativeResolverService> ().TrackView ("Statistics");
		}

		private void SetWidgets()
		{
			// The order of the Add calls is the order of the widgets in the list: match results,
			// top scorers, assists, cards, attendance.
			List<MvxViewModel> viewModels = new List<MvxViewModel>();
			// Match results is the only widget drawn as a pie chart; the others use column-based
			// charts.
			viewModels.Add(new StatisticsWidgetViewModel()
				{
					Title = this._textService.GetLocalizedText("StatsMatchResults"),
					ButtonText = this._textService.GetLocalizedText("Details"),
					PlotModelType = PlotModelType.PieChart,
					StatisticsType = StatisticsType.MatchResults,
				});

			viewModels.Add(new StatisticsWidgetViewModel()
				{
					Title = this._textService.GetLocalizedText("StatsTopScorers"),
					ButtonText = this._textService.GetLocalizedText("Details"),
					PlotModelType = PlotModelType.Columm,
					StatisticsType = StatisticsType.TopScorers,
				});

			viewModels.Add(new StatisticsWidgetViewModel()
				{
					Title = this._textService.GetLocalizedText("StatsAssists"),
					ButtonText = this._textService.GetLocalizedText("Details"),
					PlotModelType = PlotModelType.Columm,
					StatisticsType = StatisticsType.Assists,
				});

			// Cards use stacked columns, one stack per widget entry, unlike the plain columns of
			// scorers, assists and attendance.
			viewModels.Add(new StatisticsWidgetViewModel()
				{
					Title = this._textService.GetLocalizedText("StatsCards"),
					ButtonText = this._textService.GetLocalizedText("Details"),
					PlotModelType = PlotModelType.ColumnStack,
					StatisticsType = StatisticsType.Cards,
				});

			viewModels.Add(new StatisticsWidgetViewModel()
				{
					Title = this._textService.GetLocalizedText("StatsAttendence"),
					ButtonText = this._textService.GetLocalizedText("Details"),
					PlotModelType = PlotModelType.Columm,
					StatisticsType = StatisticsType.Attendance,
				});

			// The complete list is assigned in one step, so a single "Widgets" notification is
			// raised rather than one per widget.
			this.Widgets = viewModels;
		}
	}
}
