/*
 * Dashboard widget that shows the most recently played match, or a localized placeholder when
 * there is none. The constructor resolves the match and text services from the Mvx container and
 * loads the fixed labels. LoadData then runs GetPreviousMatch on a thread-pool thread. That method
 * fills the match, title, score and button text, and sets IsLoaded last. GoToMatch opens
 * MatchActionViewModel for the loaded match, so it needs LoadData to have found one.
 */
using System;
using Cirrious.MvvmCross.ViewModels;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.MatchService;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;
using VelmeRex.Core.ViewModels.Matches.PlayMatch;
using System.Threading.Tasks;

namespace VelmeRex.Core.ViewModels.Dashboard.Widgets
{
	public class PreviousMatchWidgetViewModel : MvxViewModel, IWidgetViewModel
	{
		private readonly IMatchService _matchService;
		private readonly ITextService _textService;

		public PreviousMatchWidgetViewModel()
		{
			// Until a load finishes, the widget reports itself as not loaded and in the no-match
			// state.
			IsLoaded = false;
			NoMatch = true;

			_matchService = Cirrious.CrossCore.Mvx.Resolve<IMatchService>();
			_textService = Cirrious.CrossCore.Mvx.Resolve<ITextService>();

			// LoadText must run here, before any load, because GetPreviousMatch copies
			// NoMatchesPlayedText into FormattedMatch when no match is found.
			LoadText();
		}

		private bool _isLoaded;

		public bool IsLoaded
		{
			get { return _isLoaded; }
			set
			{ 
				// Each setter returns early when the value is unchanged, so bindings are notified
				// only on a real change. The string properties use an ordinal comparison and the
				// others use ==.
				if (_isLoaded == value)
					return;
				
				_isLoaded = value;
				RaisePropertyChanged(() => IsLoaded);
			}
		}

		private bool _noMatch;

		public bool NoMatch
		{
			get { return _noMatch; }
			set
			{ 
				if (_noMatch == value)
					return;

				_noMatch = value;
				RaisePropertyChanged(() => NoMatch);
			}
		}

		private Match _previousMatch;

		public Match PreviousMatch
		{
			get { return _previousMatch; }
			set
			{ 
				if (_previousMatch == value)
					return;

				_previousMatch = value;
				RaisePropertyChanged(() => PreviousMatch);
			}
		}

		private string _noMatchesPlayedText;

		public string NoMatchesPlayedText
		{
			get { return _noMatchesPlayedText; }
			set
			{ 
				if (string.Equals(_noMatchesPlayedText, value, StringComparison.Ordinal))
					return;

				_noMatchesPlayedText = value;
				RaisePropertyChanged(() => NoMatchesPlayedText);
			}
		}

		private string _previousMatchText;

		public string PreviousMatchText
		{
			get { return _previousMatchText; }
			set
			{ 
				if (string.Equals(_previousMatchText, value, StringComparison.Ordinal))
					return;

				_previousMatchText = value;
				RaisePropertyChanged(() => PreviousMatchText);
			}
		}

		private string _buttonText;

		public string ButtonText
		{
			get { return _buttonText; }
			set
			{ 
				if (string.Equals(_buttonText, value, StringComparison.Ordinal))
					return;

				_buttonText = value;
				RaisePropertyChanged(() => ButtonText);
			}
		}

		private string _formattedMatch;

		public string FormattedMatch
		{
			get { return _formattedMatch; }
			set
			{ 
				if (string.Equals(_formattedMatch, value, StringComparison.Ordinal))
					return;

				_formattedMatch = value;
				RaisePropertyChanged(() => FormattedMatch);
			}
		}

		private string _resultText;

		public string ResultText
		{
			get { return _resultText; }
			set
			{ 
				if (string.Equals(_resultText, value, StringComparison.Ordinal))
					return;

				_resultText = value;
				RaisePropertyChanged(() => ResultText);
			}
		}

		/// <summary>
		/// The service calls run on a thread-pool thread so the caller is not blocked, which means
		/// the property setters below run on that thread as well.
		/// </summary>
		public async Task LoadData()
		{
			await Task.Run(() => GetPreviousMatch());
		}

		private void LoadText()
		{
			PreviousMatchText = _textService.GetLocalizedText("PreviousMatch");
			NoMatchesPlayedText = _textService.GetLocalizedText("WidgetPreviousNoMatches");
		}



		/// <summary>
		/// Passes the match Id as a string under the key "id" in the navigation bundle.
		/// PreviousMatch must be non-null when this is called.
		/// </summary>
		public void GoToMatch()
		{
			var bundle = new MvxBundle();
			bundle.Data.Add("id", string.Format("{0}", PreviousMatch.Id));
			ShowViewModel<MatchActionViewModel>(bundle);
		}

		private void GetPreviousMatch()
		{
			// Everything after this branches on whether the service returned a match or null.
			PreviousMatch = _matchService.GetPreviousMatch();

			if (PreviousMatch != null)
			{
				// The button label is only set when a match exists.
				ButtonText = _textService.GetLocalizedText("WidgetNextGoTo");

				// Goals for and against come from separate service calls and are ordered below by
				// where the match was played.
				var goalsScored = _matchService.GetGoalsAheadCountForMatch(PreviousMatch);
				var goalsConceded = _matchService.GetGoalsAgainstCountForMatch(PreviousMatch);

				// Home matches list the team first, as Match.FormattedTitle does, so the score is
				// written in the same order as the names.
				if (PreviousMatch.HomeMatch)
				{
					FormattedMatch = string.Format("{0} - {1}", Session.Instance.TeamName, PreviousMatch.Opponent.FormattedName);
					// For a home match won 3 to 1 the names read "Team - Opponent" and this gives
					// "3 - 1".
					ResultText = string.Format("{0} - {1}", goalsScored, goalsConceded);
				}
				else
				{
					FormattedMatch = string.Format("{0} - {1}", PreviousMatch.Opponent.FormattedName, Session.Instance.TeamName);
					// Away matches put the opponent first, so the two counts are swapped to keep
					// the score aligned with the names.
					ResultText = string.Format("{0} - {1}", goalsConceded, goalsScored);
				}

				NoMatch = false;
			}
			else
			{
				// With no match, the placeholder text fills the title slot and the score is
				// cleared.
				FormattedMatch = NoMatchesPlayedText;
				ResultText = string.Empty;
				NoMatch = true;
			}

			// IsLoaded is set after every other field, so a view that waits on it sees the
			// finished state.
			IsLoaded = true;
		}
	}
}
