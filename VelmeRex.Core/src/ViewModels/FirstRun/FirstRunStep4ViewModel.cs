/*
 * Last first-run step. The user picks a default half length, then a team is created from the
 * values gathered in Session.Instance.InitialSetupContainer and the app moves to MainViewModel.
 * LoadData builds two parallel lists, display strings and minute values at the same indexes.
 * PresentOptionsDialog and SetHalfDuration depend on that pairing to map a chosen index back to
 * minutes. The constructor must call LoadText before LoadData, because the option strings use the
 * duration format that LoadText reads.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Acr.UserDialogs;
using Cirrious.MvvmCross.ViewModels;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.NativeResolver;
using VelmeRex.Core.Services.TeamService;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;

namespace VelmeRex.Core.ViewModels.FirstRun
{
	[RequestedPresentation(Section = Section.FirstRun, PresentationType = PresentationType.Stack)]
	public class FirstRunStep4ViewModel : BaseViewModel
	{
		private readonly ITeamService _teamService;
		private readonly ITextService _textService;
		/// <summary>
		/// Format for a single option string, taking a number of minutes. It is set in LoadText and
		/// used by LoadData.
		/// </summary>
		private string _durationFormat;

		public FirstRunStep4ViewModel(ITextService textService, ITeamService teamService)
		{
			_textService = textService;
			_teamService = teamService;

			LoadText();
			InitCommands();
			LoadData();

			Cirrious.CrossCore.Mvx.Resolve<INativeResolverService>().TrackView("FirstRun4");
		}


		private ICommand _goToNextStepCommand;

		public ICommand GoToNextStepCommand
		{
			get { return _goToNextStepCommand; }
			set
			{ 
				if (_goToNextStepCommand == value)
					return;

				_goToNextStepCommand = value;
				RaisePropertyChanged(() => GoToNextStepCommand);
			}
		}

		private string _titleText;

		public string TitleText
		{
			get { return _titleText; }
			set { if (string.Equals(_titleText, value, System.StringComparison.Ordinal))
					return;
				
				_titleText = value;
				RaisePropertyChanged(() => TitleText);
			}
		}

		private string _nextText;

		public string NextText
		{
			get { return _nextText; }
			set { if (string.Equals(_nextText, value, System.StringComparison.Ordinal))
					return;
				
				_nextText = value;
				RaisePropertyChanged(() => NextText);
			}
		}

		private string _introText;

		public string IntroText
		{
			get { return _introText; }
			set { if (string.Equals(_introText, value, System.StringComparison.Ordinal))
					return;
				
				_introText = value;
				RaisePropertyChanged(() => IntroText);
			}
		}

		private string _stepText;

		public string StepText
		{
			get { return _stepText; }
			set { if (string.Equals(_stepText, value, System.StringComparison.Ordinal))
					return;
				
				_stepText = value;
				RaisePropertyChanged(() => StepText);
			}
		}

		/// <summary>
		/// Display strings for the durations, where index i matches HalfDurationValues[i].
		/// </summary>
		private List<string> _halfDurationOptions;

		public List<string> HalfDurationOptions
		{
			get { return _halfDurationOptions; }
			set { 
				if (_halfDurationOptions == value)
					return;
				
				_halfDurationOptions = value;
				RaisePropertyChanged(() => HalfDurationOptions);
			}
		}

		private List<int> _halfDurationValues;

		public List<int> HalfDurationValues
		{
			get { return _halfDurationValues; }
			set { 
				if (_halfDurationValues == value)
					return;

				_halfDurationValues = value;
				RaisePropertyChanged(() => HalfDurationValues);
			}
		}

		private string _durationText;

		public string DurationText
		{
			get { return _durationText; }
			set { if (string.Equals(_durationText, value, System.StringComparison.Ordinal))
					return;
				
				_durationText = value;
				RaisePropertyChanged(() => DurationText);
			}
		}

		private string _selectedDurationText;

		public string SelectedDurationText
		{
			get { return _selectedDurationText; }
			set { if (string.Equals(_selectedDurationText, value, System.StringComparison.Ordinal))
					return;
				
				_selectedDurationText = value;
				RaisePropertyChanged(() => SelectedDurationText);
			}
		}



		private void LoadText()
		{
			Title = _textService.GetLocalizedText("FirstRunStep4Title");
			TitleText = Session.Instance.AppName;
			NextText = _textService.GetLocalizedText("Next");
			IntroText = _textService.GetLocalizedText("FirstRunStep4Intro");
			StepText = string.Format(_textService.GetLocalizedText("FirstRunStepXofY"), 4, 4);

			_durationFormat = _textService.GetLocalizedText("FirstRunStep4Duration");

			DurationText = _textService.GetLocalizedText("MatchDuration");
		}

		private void InitCommands()
		{
			GoToNextStepCommand = new MvxCommand(GoToNextStep);
		}

		private void LoadData()
		{
			HalfDurationOptions = new List<string>();
			HalfDurationValues = new List<int>();

			// Longest half in minutes: 45 unless the sport is Football, where it is 35.
			var minutesPerHalf = 45;

			if (Configuration.SportType == SportType.Football)
				minutesPerHalf = 35;

			// Counts down in steps of five to 15. Starting at 45 gives 45, 40, 35, 30, 25, 20, 15
			// (seven options), and starting at 35 gives 35, 30, 25, 20, 15 (five).
			for (var i = minutesPerHalf; i >= 15; i-= 5)
			{
				HalfDurationOptions.Add(string.Format(_durationFormat, i));
				HalfDurationValues.Add(i);
			}

			// A zero half duration means nothing has been chosen yet, so the first and longest
			// option becomes the default.
			if (Session.Instance.InitialSetupContainer.HalfDuration == 0)
				Session.Instance.InitialSetupContainer.HalfDuration = HalfDurationValues.First();

			// Scans for the stored minutes to find the label at the same index. If the stored
			// value is not in the list, SelectedDurationText keeps its previous value.
			var index = 0;

			foreach (var item in HalfDurationValues)
			{
				if (item == Session.Instance.InitialSetupContainer.HalfDuration)
					SelectedDurationText = HalfDurationOptions[index];
				
				index += 1;
			}
		}

		/// <summary>
		/// Each action sheet entry calls SetHalfDuration with its own index. Cancel is added as the
		/// destructive button and changes nothing.
		/// </summary>
		public void PresentOptionsDialog()
		{
			var config = new ActionSheetConfig();

			var pickerIndex = 0;

			foreach (var option in HalfDurationOptions)
			{
				// The copy gives each lambda its own index. Capturing pickerIndex directly would
				// make every entry use its final value, the option count.
				var temp = pickerIndex;
				config.Add(option, () => this.SetHalfDuration(temp));
				pickerIndex += 1;
			}

			config.SetDestructive(_textService.GetLocalizedText("Cancel"));

			UserDialogs.Instance.ActionSheet(config);
		}

		/// <summary>
		/// Stores the minutes for the given index in the setup container and updates the label. The
		/// index must lie within the lists built by LoadData.
		/// </summary>
		public void SetHalfDuration(int index)
		{
			Session.Instance.InitialSetupContainer.HalfDuration = HalfDurationValues[index];
			SelectedDurationText = HalfDurationOptions[index];
		}

		private void GoToNextStep()
		{
			// The half duration is held in minutes and stored on the team in seconds, so 30
			// becomes 1800.
			var team = new Models.Team
			{
				Name = Session.Instance.InitialSetupContainer.TeamName,
				DefaultHalfDurationInSeconds = Session.Instance.InitialSetupContainer.HalfDuration * 60,
				NrOfPlayers = Session.Instance.InitialSetupContainer.NrOfPlayers,
				City = Session.Instance.InitialSetupContainer.CityName,
				Country = Session.Instance.InitialSetupContainer.CountryName,
				TemperatureUnit = TemperatureUnit.Celcius
			};

			var nativeResolver = Cirrious.CrossCore.Mvx.Resolve<INativeResolverService>();

			// Celsius is the default, and it is replaced by Fahrenheit when the native resolver
			// says to use it.
			if (nativeResolver.ShouldUseFahrenheit())
				team.TemperatureUnit = TemperatureUnit.Fahrenheit;

			_teamService.Create(team);
			// The session gets the same unit as the team that was just created.
			Session.Instance.TemperatureUnit = team.TemperatureUnit;

			var data = new System.Collections.Generic.Dictionary<string, string>();
			data.Add("Team", team.Name);
			data.Add("Players", string.Format("{0}", team.NrOfPlayers));
			data.Add("HalfDuration", string.Format("{0}", team.DefaultHalfDurationInSeconds));
			data.Add("City", team.City);
			data.Add("Country", team.Country);

			Cirrious.CrossCore.Mvx.Resolve<INativeResolverService>().TrackEvent("FirstRunComplete", string.Empty);

			// Navigation to the main screen happens only after the team has been created and the
			// completion event tracked.
			ShowViewModel<MainViewModel>();
		}
	}
}
