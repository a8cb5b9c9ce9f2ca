/*
 * First of four onboarding screens: it shows the app name, a welcome intro and a step counter, and
 * its command moves on to FirstRunStep2ViewModel. The constructor loads the text, builds the
 * command and reports the view under "FirstRun1". TryUpgrade separately runs a database upgrade
 * behind a loading dialog.
 */
using System.Windows.Input;
using Acr.UserDialogs;
using Cirrious.MvvmCross.ViewModels;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;
using System.Threading.Tasks;

namespace VelmeRex.Core.ViewModels.FirstRun
{
	[RequestedPresentation(Section = Section.FirstRun, PresentationType = PresentationType.Stack)]
	public class FirstRunStep1ViewModel : BaseViewModel
	{
		private readonly ITextService _textService;

		public FirstRunStep1ViewModel(ITextService textService)
		{
			_textService = textService;

			LoadText();
			InitCommands();

			Cirrious.CrossCore.Mvx.Resolve<Services.NativeResolver.INativeResolverService>().TrackView("FirstRun1");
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
		/// Shows a loading dialog, then runs DatabaseHelper.TryUpgrade on a thread-pool thread
		/// between two fixed two-second waits. The dialog closes only after the whole task
		/// completes, so it stays up for at least four seconds.
		/// </summary>
		public async Task TryUpgrade(string path)
		{
			var dialog = UserDialogs.Instance.Loading(_textService.GetLocalizedText("UpgradingApp"), null, null, true);

			await Task.Run(async () => 
				{
					await Task.Delay(2000);
					DatabaseHelper.Instance.TryUpgrade(path);
					await Task.Delay(2000);
				});

			dialog.Dispose();
		}

		private void LoadText()
		{
			Title = _textService.GetLocalizedText("Welcome");
			TitleText = Session.Instance.AppName;
			NextText = _textService.GetLocalizedText("Next");
			// TitleText is assigned first because the intro format takes the app name as its
			// argument.
			IntroText = string.Format(_textService.GetLocalizedText("FirstRunStep1Intro"), TitleText);
			// Fills the step template with 1 and 4, the position of this screen among the four
			// first-run steps.
			StepText = string.Format(_textService.GetLocalizedText("FirstRunStepXofY"), 1, 4);
		}

		private void InitCommands()
		{
			// The command is created once in the constructor, and bindings pick it up through the
			// property's change notification.
			GoToNextStepCommand = new MvxCommand(GoToNextStep);
		}

		private void GoToNextStep()
		{
			ShowViewModel<FirstRunStep2ViewModel>();
		}
	}
}
