/*
 * Backs the top-scorers widget and its ShowAllCommand, which opens TopScorersViewModel. The
 * constructor resolves the messenger, loads the button, title and no-data texts, and creates the
 * command. LoadData runs on a worker thread. It asks for three scorers, or five on a tablet, and
 * resolves each scorer to a player to fill TopScorers. It then sets Nr to the row count, sets
 * NoData when that count is zero, and publishes a TopScorersLoadedMessage. TopScorer is the row
 * type shared with TopScorersViewModel.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.CrossCore;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Messages;
using VelmeRex.Core.Services.PlayerService;
using VelmeRex.Core.Services.Statistics.Data;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;

namespace VelmeRex.Core
{
	using System.Windows.Input;

	public class TopScorersWidgetViewModel : MvxViewModel, IWidgetViewModel
	{
		private readonly IMvxMessenger _messenger;

		public TopScorersWidgetViewModel()
		{
			_messenger = Mvx.Resolve<IMvxMessenger>();
			LoadText();
			ShowAllCommand = new MvxCommand(GoToAllScorers);
		}

		private List<TopScorer> _topScorers;

		public List<TopScorer> TopScorers
		{
			get { return _topScorers;}
			set {
				if (_topScorers == value)
				return;
				_topScorers = value;
				this.RaisePropertyChanged (() => TopScorers);
			}
		}

		private string _buttonText;

		public string ButtonText {
			get { return _buttonText; }
			set {
				if (string.Equals(_buttonText, value))
				return;
				_buttonText = value;
				RaisePropertyChanged (() => ButtonText);
			}
		}

		private string _titleText;

		public string TitleText {
			get { return _titleText; }
			set {
				if (string.Equals(_titleText, value))
				return;
				_titleText = value;
				RaisePropertyChanged (() => TitleText);
			}
		}

		private string _noDataText;
		
		public string NoDataText {
			get { return _noDataText; }
			set {
				if (string.Equals(_noDataText, value))
				return;
				_noDataText = value;
				RaisePropertyChanged (() => NoDataText);
			}
		}

		private ICommand _showAllCommand;
		
		public ICommand ShowAllCommand {
			get { return _showAllCommand;}
			set {
				if (_showAllCommand == value)
				return;
				_showAllCommand = value;
				RaisePropertyChanged (() => ShowAllCommand);
			}
		}

		private string _goalsText;
		
		public string GoalsText {
			get { return _goalsText; }
			set {
				if (string.Equals(_goalsText, value))
				return;
				_goalsText = value;
				RaisePropertyChanged (() => GoalsText);
			}
		}

		private bool _noData;
		
		public bool NoData {
			get { return _noData;}
			set {
				if (_noData == value)
				return;
				_noData = value;
				RaisePropertyChanged (() => NoData);
			}
		}

		private int _nr;
		
		public int Nr {
			get { return _nr;}
			set {
				if (_nr == value)
				return;
				_nr = value;
				RaisePropertyChanged (() => Nr);
			}
		}

		private void GoToAllScorers()
		{
			// NoData starts false, so the command navigates if it is used before LoadData
			// finishes. Once a load finds no scorers, the command does nothing.
			if (NoData)
			{
				return;
			}

			this.ShowViewModel<TopScorersViewModel>();
		}

		private void LoadText()
		{
			var textService = Mvx.Resolve<ITextService>();
			ButtonText = textService.GetLocalizedText ("ShowAll");
			TitleText = textService.GetLocalizedText ("TopScorers");
			NoDataText = textService.GetLocalizedText ("StatsGoalsNoData");
		}


		public async Task LoadData()
		{
			await Task.Run(
				() => {
					var textService = Mvx.Resolve<ITextService>();
					GoalsText = textService.GetLocalizedText("Goals").ToLower();
					var statistics = Mvx.Resolve<IStatisticsService>();
					int amount = 3;
					// When Session reports a tablet, the query asks for 5 entries. Otherwise it
					// asks for 3.
					if (Session.Instance.IsTablet)
					{
						amount = 5;
					}
					var list = statistics.GetTopScorers(null, amount, true);
					var playerService = Mvx.Resolve<IPlayerService>();
					// Assigning the empty list raises the TopScorers notification before any row
					// exists. The Add calls below raise none, so the filled list is followed only
					// by the Nr and NoData changes and the message.
					TopScorers = new List<TopScorer>();
					foreach (var scorer in list)
					{
						if (scorer.Label != null)
						{
							var player = playerService.GetPlayer(Convert.ToInt32(scorer.Label));
							if (player != null)
							{
								TopScorers.Add(new TopScorer {
									Id = player.Id,
									Count = scorer.Count + "  " + GoalsText,
									Name = player.Name
								});
							}
						}
					}
					// If two players are found, Nr becomes 2 and NoData false. A load that yields
					// the same count as before raises no Nr notification.
					Nr = TopScorers.Count;
					NoData = (Nr == 0);
					// Published after Nr and NoData are set, so subscribers see the final counts.
					// The message carries an empty string.
					_messenger.Publish(new TopScorersLoadedMessage(string.Empty));
				}
			);
		}

	

	}

	/// <summary>
	/// A display row: Id is the player's id, and Count is ready-made text such as "4  goals".
	/// </summary>
	public class TopScorer
	{
		public TopScorer ()
		{
		}

		public int Id {get;set;}
		public string Name {get;set;}
		public string Count {get;set;}
	}


}
