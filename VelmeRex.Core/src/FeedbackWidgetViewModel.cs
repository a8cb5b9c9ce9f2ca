/*
 * Backs a small feedback widget whose button leads to the full feedback screen. The constructor
 * sets IsLoaded to false, resolves the text service, and fills the title, app name, intro and
 * button texts. LoadData then only sets IsLoaded to true. GoToFeedbackView asks MvvmCross to show
 * FeedbackViewModel.
 */
using System;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;

namespace VelmeRex.Core
{
	using System.Threading.Tasks;

	using VelmeRex.Core.Models;

	using Cirrious.MvvmCross.ViewModels;

	public class FeedbackWidgetViewModel : MvxViewModel, IWidgetViewModel
	{

		private readonly ITextService _textService;

		public FeedbackWidgetViewModel ()
		{
			IsLoaded = false;
			_textService = Cirrious.CrossCore.Mvx.Resolve<ITextService>();
			LoadText();
		}

		private string title;
		public string Title {
			get { return title; }
			set {
				if (string.Equals(title, value))
					return;
				title = value;
				RaisePropertyChanged (() => Title);
			}
		}

		private string buttonText;
		public string ButtonText {
			get { return buttonText; }
			set {
				if (string.Equals(buttonText, value))
					return;
				buttonText = value;
				RaisePropertyChanged (() => ButtonText);
			}
		}

		private string contentText;
		public string ContentText {
			get { return contentText; }
			set {
				if (string.Equals(contentText, value))
					return;
				contentText = value;
				RaisePropertyChanged (() => ContentText);
			}
		}

		private string appName;
		public string AppName {
			get { return appName; }
			set {
				if (string.Equals(appName, value))
					return;
				appName = value;
				RaisePropertyChanged (() => AppName);
			}
		}

		private bool isLoaded;
		
		public bool IsLoaded {
			get {
				return isLoaded;
			}
			set {
				if (isLoaded == value)
				{
					return;
				}
				isLoaded = value;
				this.RaisePropertyChanged(() => this.IsLoaded);
			}
		}

		public async Task LoadData()
		{
			// Nothing is awaited, so the returned task is already complete and IsLoaded changes on
			// the caller's thread.
			IsLoaded = true;
		}

		private void LoadText()
		{
			Title = _textService.GetLocalizedText("Feedback");
			// AppName must be set before the next line, which uses the localized intro as a format
			// string with the app name as argument {0}. An intro without {0} leaves the name out.
			AppName = Infrastructure.Session.Instance.AppName;
			ContentText = String.Format(_textService.GetLocalizedText("FeedbackIntro"), AppName);
			ButtonText = _textService.GetLocalizedText("FeedbackButton");
		}

		public void GoToFeedbackView()
		{
			ShowViewModel<FeedbackViewModel>();
		}

	}
}
