/*
 * Combines the settings main and detail view models into one container screen with a localized
 * title. Both children are created in the constructor and can only be replaced from inside this
 * class, since their setters are private.
 */
using VelmeRex.Core.ViewModels.Base;
using VelmeRex.Core.ViewModels.Settings;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Services.TextService;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;

namespace VelmeRex.Core.ViewModels.Settings
{
	[RequestedPresentation(Section = Section.Main, PresentationType = PresentationType.Stack)]
	public class SettingsViewModel
		: BaseViewModel
	{
		private readonly ITextService _textService;
		public SettingsViewModel()
		{
			// The children are built before the text service is resolved; their own construction
			// does not depend on this class's title.
			this.SettingsMainViewModel = new SettingsMainViewModel();
			this.SettingsDetailViewModel = new SettingsDetailViewModel();

			this._textService = Mvx.Resolve<ITextService>();
			this.LoadText();
		}

		private SettingsMainViewModel _settingsMainViewModel;
		public SettingsMainViewModel SettingsMainViewModel
		{
			get { return _settingsMainViewModel; }
			private set
			{
				if (_settingsMainViewModel == value)
				{
					return;
				}

				_settingsMainViewModel = value;
				this.RaisePropertyChanged("SettingsMainViewModel");
			}
		}

		private SettingsDetailViewModel _settingsDetailViewModel;
		public SettingsDetailViewModel SettingsDetailViewModel
		{
			get { return _settingsDetailViewModel; }
			private set
			{
				if (_settingsDetailViewModel == value)
				{
					return;
				}

				_settingsDetailViewModel = value;
				this.RaisePropertyChanged("SettingsDetailViewModel");
			}
		}

		private void LoadText()
		{
			// The title is looked up once at construction and is not refreshed if the language
			// changes later.
			this.Title = this._textService.GetLocalizedText ("Settings");
		}
	}
}
