/*
 * Builds the list of match categories for the matches screen and turns a chosen category into
 * navigation to the match list. The constructor resolves the text service first, because LoadText
 * and LoadData both read it, then wires the command, sets the localized title and fills Types.
 * Picking an entry sends its MatchType as a number string under the "type" key to
 * MatchesViewModel. The settings navigation chooses a split or single settings screen depending on
 * platform and device size.
 */
using System.Collections.Generic;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using VelmeRex.Core.Models.ViewModels;
using VelmeRex.Core.Services;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;
using VelmeRex.Core.ViewModels.Matches;
using VelmeRex.Core.ViewModels.Settings;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using VelmeRex.Core.Services.NativeResolver;

namespace VelmeRex.Core.ViewModels.Matches
{
	public class MatchTypeViewModel
		: BaseViewModel
	{
		private readonly ITextService _textService;
		public MatchTypeViewModel()
		{
			// Must run before LoadText and LoadData, which dereference _textService and would
			// throw a NullReferenceException if it were still null.
			this._textService = Mvx.Resolve<ITextService>();

			this.InitCommands();
			this.LoadText();
			this.LoadData();
		}

		private List<Models.ViewModels.MatchTypeViewModel> _types;
		public List<Models.ViewModels.MatchTypeViewModel> Types
		{
			get { return _types; }
			set
			{
				// Reference comparison: assigning the same list instance again raises no change
				// notification, even if its contents changed.
				if (_types == value)
				{
					return;
				}

				_types = value;
				this.RaisePropertyChanged("Types");
			}
		}

		private MvxCommand<Models.ViewModels.MatchTypeViewModel> _typeClickCommand;
		public MvxCommand<Models.ViewModels.MatchTypeViewModel> TypeClickCommand
		{
			get { return _typeClickCommand; }
			set
			{
				if (_typeClickCommand == value)
				{
					return;
				}

				_typeClickCommand = value;
				this.RaisePropertyChanged("TypeClickCommand");
			}
		}

		private void LoadText()
		{
			this.Title = this._textService.GetLocalizedText ("Matches");
		}

		private void LoadData()
		{
			List<Models.ViewModels.MatchTypeViewModel> types = new List<Models.ViewModels.MatchTypeViewModel>();
			types.Add(new Models.ViewModels.MatchTypeViewModel()
				{
					Name = this._textService.GetLocalizedText("CompetitionMatches"),
					MatchType = MatchType.Competition
				});

			types.Add(new Models.ViewModels.MatchTypeViewModel()
				{
					Name = this._textService.GetLocalizedText("FriendlyMatches"),
					MatchType = MatchType.Friendly
				});

			this.Types = types;

			// The cup entry goes into the list already assigned to Types, so the setter is not
			// called again and no "Types" notification is raised for it; the result is Competition
			// and Friendly, plus Cup only for football.
			if (Configuration.SportType == SportType.Football)
			{
				this.Types.Add(new Models.ViewModels.MatchTypeViewModel()
					{
						Name = this._textService.GetLocalizedText("CupMatches"),
						MatchType = MatchType.Cup
					});
			}
		}

		public void TrackView()
		{
			Mvx.Resolve<INativeResolverService> ().TrackView ("Matches");
		}

		private void InitCommands()
		{
			this.TypeClickCommand = new MvxCommand<Models.ViewModels.MatchTypeViewModel>(OnTypeSelect);
		}

		public void OnTypeSelect(Models.ViewModels.MatchTypeViewModel type)
		{
			MvxBundle bundle = new MvxBundle ();
			// The enum is cast to its underlying integer and concatenated to a string, so an
			// underlying value of 2 is stored as "2"; a null type throws here.
			bundle.Data.Add ("type", "" + (int)type.MatchType);
			this.ShowViewModel<MatchesViewModel> (bundle);
		}

		/// <summary>
		/// Only an iOS tablet gets SettingsViewModel, which holds both the main and detail
		/// settings; every other case opens SettingsMainViewModel alone.
		/// </summary>
		public void NavigateToSettingsView(bool onIos)
		{
			if (onIos)
			{
				if (Session.Instance.IsTablet)
				{
					this.ShowViewModel<SettingsViewModel>();
				}
				else
				{
					this.ShowViewModel<SettingsMainViewModel>();
				}
			}
			else
			{
				this.ShowViewModel<SettingsMainViewModel>();
			}
		}
	}
}
