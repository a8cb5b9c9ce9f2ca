/*
 * Drives the screen for adding or editing a single match. The constructor resolves the services,
 * fills the localized labels and records a view. When the navigation bundle carries an "id",
 * InitFromBundle sets MatchType from "type" and calls LoadData. LoadData loads the stored match,
 * or builds a new one when the id is -1, then derives the display strings and the half-duration
 * choice lists. UpdateDate, UpdateTime, SetHalfDuration, SetMatchType and incoming
 * OpponentSelectedMessage events change Match and its text. Save requires an opponent, then
 * creates or updates the match and publishes a MatchStatusMessage.
 */
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Messages;
using System;
using VelmeRex.Core.ViewModels.Base;
using System.Collections.Generic;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Plugins.Messenger;
using VelmeRex.Core.Services.NativeResolver;
using Acr.UserDialogs;
using VelmeRex.Core.Services.MatchService;
using VelmeRex.Core.Services.TeamService;
using VelmeRex.Core.Services.TextService;

namespace VelmeRex.Core.ViewModels.Matches
{
	/// <summary>
	/// Every property setter below returns early when the new value equals the stored one, so
	/// RaisePropertyChanged fires only on a real change.
	/// </summary>
	[RequestedPresentation(Section = Section.Main, PresentationType = PresentationType.Modal)]
	public class MatchViewModel : BaseViewModel
	{
		#region Variables

		private readonly IMatchService _matchService;
		private readonly IMvxMessenger _messenger;
		private readonly ITextService _textService;
		/// <summary>
		/// Set by RegisterForMessages and disposed by UnregisterForMessages, so the two calls must
		/// come in that order.
		/// </summary>
		private MvxSubscriptionToken _opponentSelectedToken;

		private string _opponentText;
		private string _selectedOpponentText;
		private string _dateText;
		private string _formattedDateText;
		private string _timeText;
		private string _formattedTimeText;
		private string _buttonText;
		private string _matchDurationText;
		private string _halfDurationValue;
		private string _homeMatchText;
		private string _awayMatchText;
		private string _cupMatchText;
		private string _friendlyMatchText;
		private string _competitionMatchText;
		private string _matchSavedText;
		private string _matchAddedText;
		private string _selectOpponentText, 
		_selectOpponentFirstText,
		_cancelText,
		_homeText,
		_awayText, 
		_locationText,
		_matchTypeText,
		_selectedMatchTypeText;
		/// <summary>
		/// True only when LoadData built a fresh match for id -1; Save reads it to choose between
		/// creating and saving.
		/// </summary>
		private bool _isNewMatch;
		private Models.Match _match;
		/// <summary>
		/// Kept apart from Match.MatchType while editing; Save copies it into the match before
		/// writing.
		/// </summary>
		private Models.MatchType _matchType;
		private List<string> _matchTypes;
		/// <summary>
		/// Filled in step with _halfDurationValues: one holds the display strings and the other the
		/// minute counts.
		/// </summary>
		private List<string> _halfDurationOptions;
		private List<int> _halfDurationValues;

		#endregion

		#region Constructor

		/// <summary>
		/// Match stays null until InitFromBundle reaches LoadData, so methods that touch Match
		/// depend on that call having run.
		/// </summary>
		public MatchViewModel()
		{
			// Resolve services
			_textService = Mvx.Resolve<ITextService>();
			// _textService is resolved first because LoadText, called below, reads it.
			_matchService = Mvx.Resolve<IMatchService>();
			_messenger = Mvx.Resolve<IMvxMessenger>();

			// Localize
			LoadText();

			// Track analytics
			TrackView();
		}

		#endregion

		#region Properties

		public string OpponentText
		{
			get { return _opponentText; }
			set
			{
				if (string.Equals(_opponentText, value))
					return;

				_opponentText = value;
				RaisePropertyChanged(() => OpponentText);
			}
		}

		public string SelectedOpponentText
		{
			get { return _selectedOpponentText; }
			set
			{
				if (string.Equals(_selectedOpponentText, value))
					return;

				_selectedOpponentText = value;
				RaisePropertyChanged(() => SelectedOpponentText);
			}
		}

		public string DateText
		{
			get { return _dateText; }
			set
			{
				if (string.Equals(_dateText, value))
					return;

				_dateText = value;
				RaisePropertyChanged(() => DateText);
			}
		}

		public string FormatttedDateText
		{
			get { return _formattedDateText; }
			set
			{
				if (string.Equals(_formattedDateText, value))
					return;

				_formattedDateText = value;
				RaisePropertyChanged(() => FormatttedDateText);
			}
		}

		public string TimeText
		{
			get { return _timeText; }
			set
			{
				if (string.Equals(_timeText, value))
					return;

				_timeText = value;
				RaisePropertyChanged(() => TimeText);
			}
		}

		public string FormattedTimeText
		{
			get { return _formattedTimeText; }
			set
			{
				if (string.Equals(_formattedTimeText, value))
					return;

				_formattedTimeText = value;
				RaisePropertyChanged(() => FormattedTimeText);
			}
		}

		public string ButtonText
		{
			get { return _buttonText; }
			set
			{
				if (string.Equals(_buttonText, value))
					return;

				_buttonText = value;
				RaisePropertyChanged(() => ButtonText);
			}
		}

		public string MatchDurationText
		{
			get { return _matchDurationText; }
			set
			{
				if (string.Equals(_matchDurationText, value))
					return;

				_matchDurationText = value;
				RaisePropertyChanged(() => MatchDurationText);
			}
		}

		/// <summary>
		/// Holds display text, namely the SettingsMatchDuration template filled with whole minutes,
		/// not a number.
		/// </summary>
		public string HalfDurationValue
		{
			get { return _halfDurationValue; }
			set
			{
				if (string.Equals(_halfDurationValue, value))
					return;

				_halfDurationValue = value;
				RaisePropertyChanged(() => HalfDurationValue);
			}
		}

		public string HomeMatchText
		{
			get { return _homeMatchText; }
			set
			{
				if (string.Equals(_homeMatchText, value))
					return;

				_homeMatchText = value;
				RaisePropertyChanged(() => HomeMatchText);
			}
		}

		public string AwayMatchText
		{
			get { return _awayMatchText; }
			set
			{
				if (string.Equals(_awayMatchText, value))
					return;

				_awayMatchText = value;
				RaisePropertyChanged(() => AwayMatchText);
			}
		}

		public string CupMatchText
		{
			get { return _cupMatchText; }
			set
			{
				if (string.Equals(_cupMatchText, value))
					return;

				_cupMatchText = value;
				RaisePropertyChanged(() => CupMatchText);
			}
		}

		public string FriendlyMatchText
		{
			get { return _friendlyMatchText; }
			set
			{
				if (string.Equals(_friendlyMatchText, value))
					return;

				_friendlyMatchText = value;
				RaisePropertyChanged(() => FriendlyMatchText);
			}
		}

		public string CompetitionMatchText
		{
			get { return _competitionMatchText; }
			set
			{
				if (string.Equals(_competitionMatchText, value))
					return;

				_competitionMatchText = value;
				RaisePropertyChanged(() => CompetitionMatchText);
			}
		}

		public string MatchSavedText
		{
			get { return _matchSavedText; }
			set
			{
				if (string.Equals(_matchSavedText, value))
					return;

				_matchSavedText = value;
				RaisePropertyChanged(() => MatchSavedText);
			}
		}

		public string MatchAddedText
		{
			get { return _matchAddedText; }
			set
			{
				if (string.Equals(_matchAddedText, value))
					return;

				_matchAddedText = value;
				RaisePropertyChanged(() => MatchAddedText);
			}
		}

		public string SelectOpponentText
		{
			get { return _selectOpponentText; }
			set
			{
				if (string.Equals(_selectOpponentText, value))
					return;

				_selectOpponentText = value;
				RaisePropertyChanged(() => SelectOpponentText);
			}
		}

		public string SelectOpponentFirstText
		{
			get { return _selectOpponentFirstText; }
			set
			{
				if (string.Equals(_selectOpponentFirstText, value))
					return;

				_selectOpponentFirstText = value;
				RaisePropertyChanged(() => SelectOpponentFirstText);
			}
		}

		public string CancelText
		{
			get { return _cancelText; }
			set
			{
				if (string.Equals(_cancelText, value))
					return;

				_cancelText = value;
				RaisePropertyChanged(() => CancelText);
			}
		}

		public string HomeText
		{
			get { return _homeText; }
			set
			{
				if (string.Equals(_homeText, value))
					return;

				_homeText = value;
				RaisePropertyChanged(() => HomeText);
			}
		}

		public string AwayText
		{
			get { return _awayText; }
			set
			{
				if (string.Equals(_awayText, value))
					return;

				_awayText = value;
				RaisePropertyChanged(() => AwayText);
			}
		}

		public string LocationText
		{
			get { return _locationText; }
			set
			{
				if (string.Equals(_locationText, value))
					return;

				_locationText = value;
				RaisePropertyChanged(() => LocationText);
			}
		}

		public string MatchTypeText
		{
			get { return _matchTypeText; }
			set
			{
				if (string.Equals (_matchTypeText, value))
					return;

				_matchTypeText = value;
				RaisePropertyChanged(() => MatchTypeText);
			}
		}

		public string SelectedMatchTypeText
		{
			get { return _selectedMatchTypeText; }
			set
			{
				if (string.Equals(_selectedMatchTypeText, value))
					return;

				_selectedMatchTypeText = value;
				RaisePropertyChanged(() => SelectedMatchTypeText);
			}
		}

		public bool IsNewMatch
		{
			get { return _isNewMatch; }
			set
			{
				if (_isNewMatch == value)
					return;
				
				_isNewMatch = value;
				RaisePropertyChanged(() => IsNewMatch);
			}
		}

		/// <summary>
		/// The equality check compares references, so changing fields on the same Match object
		/// raises no change notice for this property.
		/// </summary>
		public Models.Match Match
		{
			get { return _match; }
			set
			{
				if (_match == value)
					return;

				_match = value;
				RaisePropertyChanged(() => Match);
			}
		}

		public Models.MatchType MatchType
		{
			get { return _matchType; }
			set
			{
				if (_matchType == value)
					return;

				_matchType = value;
				RaisePropertyChanged(() => MatchType);
			}
		}

		/// <summary>
		/// Built by LoadData in the order competition, friendly, then cup for football only; a
		/// later Add to the same list raises no change notice.
		/// </summary>
		public List<string> MatchTypes
		{
			get { return _matchTypes; }
			set
			{
				if (_matchTypes == value)
					return;

				_matchTypes = value;
				RaisePropertyChanged(() => MatchTypes);
			}
		}

		/// <summary>
		/// Entries line up index by index with HalfDurationValues; PresentOptionsDialog and
		/// SetHalfDuration depend on that.
		/// </summary>
		public List<string> HalfDurationOptions
		{
			get { return _halfDurationOptions; }
			set
			{
				if (_halfDurationOptions == value)
					return;

				_halfDurationOptions = value;
				RaisePropertyChanged(() => HalfDurationOptions);
			}
		}

		public List<int> HalfDurationValues
		{
			get { return _halfDurationValues; }
			set
			{
				if (_halfDurationValues == value)
					return;

				_halfDurationValues = value;
				RaisePropertyChanged(() => HalfDurationValues);
			}
		}

		#endregion

		#region Methods

		private void TrackView()
		{
			//Resolve the view track
			var trackService = Mvx.Resolve<INativeResolverService>();
			trackService.TrackView("MatchDetails");
		}

		/// <summary>
		/// "type" is read whenever "id" is present, and indexing a missing key throws. MatchType is
		/// set before LoadData because a new match copies MatchType. For an existing match,
		/// SetMatchType then replaces it with the stored type.
		/// </summary>
		protected override void InitFromBundle(IMvxBundle parameters)
		{
			//Initialize the bundle parameters
			base.InitFromBundle(parameters);
			if (parameters.Data.ContainsKey("id"))
			{
				MatchType = (Models.MatchType)Convert.ToInt32(parameters.Data["type"]);
				// An id of -1 makes LoadData create a new match; any other value is looked up
				// through the match service.
				LoadData(Convert.ToInt32(parameters.Data["id"]));
			}
		}

		/// <summary>
		/// Handlers run on the main thread, so the property-change notices raised in
		/// OnOpponentSelectedMessage happen there.
		/// </summary>
		public void RegisterForMessages()
		{
			//Subscribe to the opponent message
			_opponentSelectedToken = _messenger.SubscribeOnMainThread<OpponentSelectedMessage>(OnOpponentSelectedMessage);
		}

		public void UnregisterForMessages()
		{
			//Unsubscribe the opponent message
			_messenger.Unsubscribe<OpponentSelectedMessage>(_opponentSelectedToken);
			_opponentSelectedToken.Dispose();
		}

		/// <summary>
		/// Casts the message's Sender to an opponent, so any other sender type throws. It also
		/// needs Match to be loaded. It sets both the object and its id, and shows the opponent as
		/// "ClubName TeamName" joined by a space.
		/// </summary>
		private void OnOpponentSelectedMessage(OpponentSelectedMessage message)
		{
			//Check the opponnet selected and set the opponent id
			Match.Opponent = (Models.Opponent)message.Sender;
			Match.OpponentId = Match.Opponent.Id;
			SelectedOpponentText = Match.Opponent.ClubName + " " + Match.Opponent.TeamName;
		}

		/// <summary>
		/// Title comes from the base class; the other values fill this class's label properties,
		/// each raising a change notice the first time.
		/// </summary>
		private void LoadText()
		{
			//Get the localized text string using the text service
			Title = _textService.GetLocalizedText("Match");
			OpponentText = _textService.GetLocalizedText("Opponent");
			DateText = _textService.GetLocalizedText("Date");
			TimeText = _textService.GetLocalizedText("Time");
			MatchDurationText = _textService.GetLocalizedText("MatchDuration");
			HomeMatchText = _textService.GetLocalizedText("HomeMatch");
			AwayMatchText = _textService.GetLocalizedText("AwayMatch");
			CompetitionMatchText = _textService.GetLocalizedText("CompetitionMatch");
			CupMatchText = _textService.GetLocalizedText("CupMatch");
			FriendlyMatchText = _textService.GetLocalizedText("FriendlyMatch");
			SelectOpponentText = _textService.GetLocalizedText("SelectOpponent");
			SelectOpponentFirstText = _textService.GetLocalizedText("SelectOpponentFirst");
			LocationText = _textService.GetLocalizedText("Location");
			HomeText = _textService.GetLocalizedText("MatchHome");
			AwayText = _textService.GetLocalizedText("MatchAway");
			MatchAddedText = _textService.GetLocalizedText("MatchAdded");
			MatchSavedText = _textService.GetLocalizedText("MatchSaved");
			MatchTypeText = _textService.GetLocalizedText("MatchType");
			CancelText = _textService.GetLocalizedText("Cancel");
		}

		/// <summary>
		/// Builds the match-type list, obtains or creates Match, then derives every display value
		/// from it. It ends by filling the two half-duration lists.
		/// </summary>
		private void LoadData(int id)
		{
			MatchTypes = new List<string>
			{
				{ _textService.GetLocalizedText("CompetitionMatch") },
				{ _textService.GetLocalizedText ("FriendlyMatch") }
			};

			if (Configuration.SportType == SportType.Football)
			{
				MatchTypes.Add(_textService.GetLocalizedText("CupMatch"));
			}

			// -1 is the marker for a new match; any other id is fetched as it stands.
			if (id != -1)
			{
				//Opens existing match
				Match = _matchService.GetMatch(id);
				ButtonText = _textService.GetLocalizedText("Save");
			}
			else
			{
				//Creates new match from scratch
				IsNewMatch = true;
				// Scheduled starts at the current moment, seconds included, until UpdateDate or
				// UpdateTime rebuild it with zero seconds.
				Match = new Models.Match { Scheduled = DateTime.Now };

				//Get the team
				var teamService = Mvx.Resolve<ITeamService>();
				Models.Team team = teamService.GetTeam();

				Match.MatchType = MatchType;
				Match.HomeMatch = true;
				// The team's default is taken as seconds here, and the duration display divides by
				// 60.
				Match.Duration = team.DefaultHalfDurationInSeconds;

				ButtonText = _textService.GetLocalizedText("Add");
			}

			// Sets MatchType and SelectedMatchTypeText from the match itself, which for an
			// existing match may differ from the bundle's type.
			SetMatchType(Match.MatchType);

			// Opponent is null on a new match, so the placeholder text shows until an opponent
			// message arrives.
			if (Match.Opponent != null)
				SelectedOpponentText = Match.Opponent.ClubName + " " + Match.Opponent.TeamName;
			else
				SelectedOpponentText = _textService.GetLocalizedText("NoOpponentSelected");

			// Two-digit day and month, then four-digit year, separated by hyphens; the time uses
			// the 24-hour clock, e.g. 14:05.
			FormatttedDateText = Match.Scheduled.ToString(@"dd-MM-yyyy");
			FormattedTimeText = Match.Scheduled.ToString(@"HH:mm");
			// Integer division truncates: 2700 seconds shows 45 minutes, and 2730 seconds also
			// shows 45.
			HalfDurationValue = string.Format(_textService.GetLocalizedText("SettingsMatchDuration"), Match.Duration / 60);

			//Get the options and create the list
			HalfDurationOptions = new List<string>();
			HalfDurationValues = new List<int>();

			// These bounds decide how many options the loop below produces.
			int minutesMax = 45;
			int minutesMin = 15;

			if (Configuration.SportType == SportType.Football)
				minutesMax = 35;

			// Each option fills this template with its minute count, e.g. 40 for the second entry
			// outside football.
			string durationText = _textService.GetLocalizedText("FirstRunStep4Duration");
			// The options run from longest to shortest in 5 minute steps: 45, 40, ... 15 gives
			// seven entries, and football gives 35 down to 15, five entries.
			// HalfDurationOptions and HalfDurationValues are filled together, so the same index
			// means the same duration in both lists.
			for (int i = minutesMax; i >= minutesMin; i -= 5)
			{
				HalfDurationOptions.Add(string.Format(durationText, i));
				HalfDurationValues.Add(i);
			}
		}

		/// <summary>
		/// Only the competition, cup and friendly cases set text. Any other value still updates
		/// MatchType but leaves SelectedMatchTypeText as it was.
		/// </summary>
		public void SetMatchType(Models.MatchType type)
		{
			//Set the given match type
			MatchType = type;

			switch (type)
			{
				//Match type competition
				case Models.MatchType.Competition:
				SelectedMatchTypeText = _textService.GetLocalizedText("CompetitionMatch");
				break;

				//Match type Cup
				case Models.MatchType.Cup:
				SelectedMatchTypeText = _textService.GetLocalizedText("CupMatch");
				break;

				//Match type friendly
				case Models.MatchType.Friendly:
				SelectedMatchTypeText = _textService.GetLocalizedText("FriendlyMatch");
				break;
			}
		}

		/// <summary>
		/// Keeps the match's hour and minute, zeroes the seconds and ignores the time part of date.
		/// A match at 14:30:27 moved to another day becomes 14:30:00 on that day.
		/// </summary>
		public void UpdateDate(DateTime date)
		{
			//Update the date with the new and existing match
			Match.Scheduled = new DateTime(date.Year, date.Month, date.Day, Match.Scheduled.Hour, Match.Scheduled.Minute, 0);

			FormatttedDateText = date.ToString("dd-MM-yyyy");
		}

		/// <summary>
		/// Keeps the day and takes the new hour and minute with zero seconds. DateTime throws if
		/// hour is outside 0-23 or minute outside 0-59.
		/// </summary>
		public void UpdateTime(int hour, int minute)
		{
			//Update the date with the new time
			Match.Scheduled = Match.Scheduled = new DateTime(Match.Scheduled.Year, Match.Scheduled.Month, Match.Scheduled.Day, hour, minute, 0);

			FormattedTimeText = Match.Scheduled.ToString(@"HH:mm");
		}

		/// <summary>
		/// Needs LoadData to have filled HalfDurationOptions. Each action passes its list position
		/// to SetHalfDuration, which maps it through HalfDurationValues.
		/// </summary>
		public void PresentOptionsDialog()
		{
			//Present options dialog for the selecting the half duration
			var config = new ActionSheetConfig();
			config.Title = _textService.GetLocalizedText("SelectMatchDuration");

			int tempCount = 0;
			foreach (var option in HalfDurationOptions)
			{
				// Copies the counter for each iteration; capturing tempCount itself would leave
				// every action holding its final value.
				var temp = tempCount;
				config.Add(option, () =>
					{
						SetHalfDuration(temp);
					});

				tempCount++;
			}

			// The cancel entry has no action, so choosing it leaves the duration as it was.
			config.SetDestructive(_textService.GetLocalizedText("Cancel"), null);
			UserDialogs.Instance.ActionSheet(config);
		}

		/// <summary>
		/// Converts minutes to seconds. Outside football, index 0 gives 45 minutes, so Duration
		/// becomes 2700 and the text shows 45. An index outside the list throws.
		/// </summary>
		public void SetHalfDuration(int index)
		{
			//Set the half duration with the given index
			Match.Duration = HalfDurationValues[index] * 60;
			HalfDurationValue = string.Format(_textService.GetLocalizedText("SettingsMatchDuration"), Match.Duration / 60);
		}

		/// <summary>
		/// The opponent id goes into the bundle as a string, e.g. 7 becomes "7", because bundle
		/// values are strings.
		/// </summary>
		public void NavigateToOpponents()
		{
			//Navigate to the opponents view with the opponent id as bundle
			var bundle = new MvxBundle();
			bundle.Data.Add("id", "" + Match.OpponentId);
			ShowViewModel<Opponents.OpponentsViewModel>(bundle);
		}

		/// <summary>
		/// Returns false without saving when no opponent is set, and true after creating or
		/// updating. The alert uses SelectOpponentFirstText as its message and SelectOpponentText
		/// as its title.
		/// </summary>
		public bool Save()
		{
			if (Match.Opponent == null)
			{
				//Show opponent alert
				UserDialogs.Instance.Alert(SelectOpponentFirstText, SelectOpponentText);
				return false;
			}

			// SetMatchType changes only the view model's MatchType, so it is copied onto the match
			// here before writing.
			Match.MatchType = MatchType;

			if (IsNewMatch)
			{
				//Add new match using the match service
				_matchService.CreateMatch(Match);

				var trackService = Mvx.Resolve<INativeResolverService>();
				trackService.TrackEvent("AddMatch", string.Empty);

				// The message carries two localized strings joined by "|": the short "Added" word,
				// then the longer added text.
				_messenger.Publish(new MatchStatusMessage(_textService.GetLocalizedText("Added") + "|" + MatchAddedText));
			}
			else
			{
				//Save the existing match using the match service
				_matchService.SaveMatch(Match);
				var trackService = Mvx.Resolve<INativeResolverService>();
				trackService.TrackEvent("UpdateMatch", string.Empty);

				// Same pattern as the add branch, using the "Saved" word and the saved text.
				_messenger.Publish(new MatchStatusMessage(_textService.GetLocalizedText("Saved") + "|" + MatchSavedText));
			}

			return true;
		}

		/// <summary>
		/// Closes this view model; it does not save, so unsaved edits to Match are not written by
		/// this call.
		/// </summary>
		public void CloseThisViewModel()
		{
			//Close the view model
			Close(this);
		}

		#endregion
	}
}
