/*
 * Holds the team screen's two child view models, one for the team list and one for a player,
 * together with a player list and a localized title. The children are created in the constructor
 * and, through private setters, can only be replaced inside this class.
 */
using System.Collections.Generic;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;
using VelmeRex.Core.ViewModels.Team;

using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Plugins.Messenger;


namespace VelmeRex.Core.ViewModels.Team
{
	[RequestedPresentation(Section = Section.Main, PresentationType = PresentationType.Stack)]
	public class TeamViewModel
		: BaseViewModel
	{
		private readonly ITextService _textService;
		public TeamViewModel()
		{
			// The children are created before the text service is resolved, so their construction
			// does not rely on it.
			this.TeamsMainViewModel = new TeamsMainViewModel();
			this.PlayerViewModel = new PlayerViewModel ();

			this._textService = Mvx.Resolve<ITextService>();
			this.LoadText();
		}

		private TeamsMainViewModel _teamsMainViewModel;
		public TeamsMainViewModel TeamsMainViewModel
		{
			get { return _teamsMainViewModel; }
			private set
			{
				if (_teamsMainViewModel == value)
				{
					return;
				}

				_teamsMainViewModel = value;
				this.RaisePropertyChanged("TeamsMainViewModel");
			}
		}

		private PlayerViewModel _playerViewModel;
		public PlayerViewModel PlayerViewModel
		{
			get { return _playerViewModel; }
			private set
			{
				if (_playerViewModel == value)
				{
					return;
				}

				_playerViewModel = value;
				this.RaisePropertyChanged("PlayerViewModel");
			}
		}

		/// <summary>
		/// Nothing in this class fills Players; it stays null until a caller assigns it, and
		/// reassigning the same list instance raises no notification.
		/// </summary>
		private List<Player> _players;
		public List<Player> Players
		{
			get { return _players; }
			set
			{
				if (_players == value)
				{
					return;
				}

				_players = value;
				this.RaisePropertyChanged("Players");
			}
		}

		private void LoadText()
		{
			this.Title = this._textService.GetLocalizedText ("Statistics");
		}
	}
}
