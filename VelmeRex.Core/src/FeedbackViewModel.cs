/*
 * Backs the feedback screen. Its attribute requests modal presentation in the PlayedMatch section.
 * The constructor resolves the text service from the MvvmCross container, fills the title, the
 * label properties and the e-mail subject with localized text, and then records a "Feedback" view
 * through the native resolver service. The label properties share one setter pattern that skips
 * the change notification when the new string equals the stored one. Each public Track method
 * takes no input, resolves the native resolver service again, and records an event named after its
 * channel with an empty second argument.
 */
using System;
using VelmeRex.Core;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.NativeResolver;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;

namespace VelmeRex.Core
{
	using VelmeRex.Core.Infrastructure;

	[RequestedPresentation(Section = Section.PlayedMatch, PresentationType = PresentationType.Modal)]
	public class FeedbackViewModel : BaseViewModel
	{
		/// <summary>
		/// Resolved once in the constructor and reused by LoadText. The Track methods resolve their
		/// own service on each call instead.
		/// </summary>
		private readonly ITextService _textService;

		public FeedbackViewModel ()
		{
			// Must be assigned before LoadText runs, because LoadText reads every string through
			// it.
			_textService = Cirrious.CrossCore.Mvx.Resolve<ITextService>();
			LoadText();
			TrackView();
		}

		private string _txtMail;

		public string txtMail {
			get { return _txtMail; }
			set {
				// string.Equals treats two nulls as equal, so setting null on a label that was
				// never set raises no notification.
				if (string.Equals(_txtMail, value))
					return;
				_txtMail = value;
				RaisePropertyChanged (() => txtMail);
			}
		}

		private string _txtFacebook;
		
		public string txtFacebook {
			get { return _txtFacebook; }
			set {
				if (string.Equals(_txtFacebook, value))
					return;
				_txtFacebook = value;
				RaisePropertyChanged (() => txtFacebook);
			}
		}

		private string _txtPartOf;
		
		public string txtPartOf {
			get { return _txtPartOf; }
			set {
				if (string.Equals(_txtPartOf, value))
					return;
				_txtPartOf = value;
				RaisePropertyChanged (() => txtPartOf);
			}
		}

		private string _txtTwitter;
		
		public string txtTwitter {
			get { return _txtTwitter; }
			set {
				if (string.Equals(_txtTwitter, value))
					return;
				_txtTwitter = value;
				RaisePropertyChanged (() => txtTwitter);
			}
		}

		private string _txtRate;
		
		public string txtRate {
			get { return _txtRate; }
			set {
				if (string.Equals(_txtRate, value))
					return;
				_txtRate = value;
				RaisePropertyChanged (() => txtRate);
			}
		}

		private string doneText;
		public string DoneText {
			get { return doneText; }
			set {
				if (string.Equals(doneText, value))
					return;
				doneText = value;
				RaisePropertyChanged (() => DoneText);
			}
		}

		private string emailSubject;
		public string EmailSubject {
			get { return emailSubject; }
			set {
				if (string.Equals(emailSubject, value))
					return;
				emailSubject = value;
				RaisePropertyChanged (() => EmailSubject);
			}
		}

		private void TrackView()
		{
			
			Cirrious.CrossCore.Mvx.Resolve<INativeResolverService>().TrackView("Feedback");
		}

		private void LoadText()
		{
			Title = _textService.GetLocalizedText("Feedback");
			string appName = Infrastructure.Session.Instance.AppName;
			// The two parts are joined with two spaces. With "Feedback" localized as "Feedback"
			// and an app name of "Demo", the subject reads "Feedback  Demo".
			EmailSubject = _textService.GetLocalizedText("Feedback") + "  " + appName; 
			DoneText = _textService.GetLocalizedText("Done");
			txtMail = _textService.GetLocalizedText("FeedbackMail"); 
			txtFacebook = _textService.GetLocalizedText("FeedbackFacebook"); 
			txtTwitter = _textService.GetLocalizedText("FeedbackTwitter"); 
			txtRate = _textService.GetLocalizedText("FeedbackRate"); 
			txtPartOf = _textService.GetLocalizedText("FeedbackPartOf"); 

		}

		
		public void TrackMail()
		{
			Cirrious.CrossCore.Mvx.Resolve<INativeResolverService>().TrackEvent("FeedbackMail", string.Empty);
		}

		public void TrackFacebook()
		{
			Cirrious.CrossCore.Mvx.Resolve<INativeResolverService>().TrackEvent("FeedbackFacebook", string.Empty);
		}

		public void TrackTwitter()
		{
			Cirrious.CrossCore.Mvx.Resolve<INativeResolverService>().TrackEvent("FeedbackTwitter", string.Empty);
		}

		public void TrackPhone()
		{
			Cirrious.CrossCore.Mvx.Resolve<INativeResolverService>().TrackEvent("FeedbackPhone", string.Empty);
		}
		
		public void TrackRating()
		{
			Cirrious.CrossCore.Mvx.Resolve<INativeResolverService>().TrackEvent("FeedbackRating", string.Empty);
		}

		public void TrackOCSPhone()
		{
			Cirrious.CrossCore.Mvx.Resolve<INativeResolverService>().TrackEvent("FeedbackOCSPhone", string.Empty);
		}

		public void TrackOCSWebsite()
		{
			Cirrious.CrossCore.Mvx.Resolve<INativeResolverService>().TrackEvent("FeedbackOCSWebsite", string.Empty);
		}

	}
}
