/*
 * Backs the modal list of top scorers. The constructor sets the title and done texts and records a
 * "TopScorers" view. LoadData is called separately and runs the query on a worker thread through
 * Task.Run. It maps each statistics entry to a player and publishes the result through TopScorers.
 * Entries whose label is null or whose player is not found are dropped.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.CrossCore;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Services.NativeResolver;
using VelmeRex.Core.Services.PlayerService;
using VelmeRex.Core.Services.Statistics.Data;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;

namespace VelmeRex.Core
{
	[RequestedPresentation(Section = Section.PlayedMatch, PresentationType = PresentationType.Modal)]
	public class TopScorersViewModel : BaseViewModel
	{
	
		private readonly ITextService _textService;

		public TopScorersViewModel ()
		{
			_textService = Cirrious.CrossCore.Mvx.Resolve<ITextService>();
			LoadText();
			TrackView();
		}

		private List<TopScorer> _topScorers;
		
		public List<TopScorer> TopScorers {
			get { return _topScorers;}
			set {
				if (_topScorers == value)
				return;
				_topScorers = value;
				RaisePropertyChanged (() => TopScorers);
			}
		}

		private string _doneText;
		
		public string DoneText {
			get { return _doneText; }
			set {
				if (string.Equals(_doneText, value))
					return;
				_doneText = value;
				RaisePropertyChanged (() => DoneText);
			}
		}

		private void LoadText()
		{
			Title = _textService.GetLocalizedText("TopScorers");
			DoneText = _textService.GetLocalizedText("Done");	
		}

		private void TrackView()
		{
			
			Cirrious.CrossCore.Mvx.Resolve<INativeResolverService>().TrackView("TopScorers");
		}


		public async void LoadData()
		{
			await Task.Run(
				() => {
						string goalsText = _textService.GetLocalizedText("Goals").ToLower();
						var statistics = Mvx.Resolve<IStatisticsService>();
						// Passes -1 as the amount, where the widget passes 3 or 5.
						var list = statistics.GetTopScorers(null, -1, true);
						var playerService = Mvx.Resolve<IPlayerService>();
						// The list is filled first and then assigned, so the one change notification
						// announces the whole list.
						var topScorers = new List<TopScorer>();
						foreach (var scorer in list)
						{
							if (scorer.Label != null)
							{
								// The label is parsed as the id passed to GetPlayer.
								// Convert.ToInt32 throws a FormatException when the label is not
								// an integer.
								var player = playerService.GetPlayer(System.Convert.ToInt32(scorer.Label));
								if (player != null)
								{
									// A count of 12 with goalsText "goals" becomes "12  goals",
									// with two spaces.
									topScorers.Add(new TopScorer {
										Id = player.Id, 
										Count = scorer.Count + "  " + goalsText,
										Name = player.Name
									});
								}
							}
						}
						TopScorers = topScorers;
				}
				);
		}
	}
}
