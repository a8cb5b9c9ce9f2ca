/*
 * Backs a modal screen that either creates a new opponent or edits an existing one. The
 * constructor loads the localized labels and records a screen view. MvvmCross then calls
 * InitFromBundle, and its optional "id" value picks the mode through LoadData: -1 or no id gives a
 * blank Opponent with the "Add" button label, and any other number loads that opponent with the
 * "Save" label. Save checks the club and team names, then creates or updates through the opponents
 * service according to IsNewTeam. It then publishes a message that OpponentsViewModel answers with
 * a toast.
 */
using Acr.UserDialogs;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using VelmeRex.Core.Messages;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.NativeResolver;
using VelmeRex.Core.Services.Opponents;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;
using System;
using VelmeRex.Core.Infrastructure;
using Cirrious.MvvmCross.Plugins.Messenger;

namespace VelmeRex.Core.ViewModels.Matches.Opponents
{
    [RequestedPresentation(Section = Section.Main, PresentationType = PresentationType.Modal)]
    public class OpponentViewModel : BaseViewModel
    {
        /// <summary>
        /// Used only by Save, to announce a created or updated opponent.
        /// </summary>
        private readonly IMvxMessenger _messenger;
        private readonly IOpponentsService _opponentsService;
        private readonly ITextService _textService;

        public OpponentViewModel()
        {
            _textService = Mvx.Resolve<ITextService>();
            _opponentsService = Mvx.Resolve<IOpponentsService>();
            _messenger = Mvx.Resolve<IMvxMessenger>();

            LoadText();

            TrackView();
        }

        /// <summary>
        /// Gets or sets if the view is for a new opponent or for editing an existing one.
        /// </summary>
        private bool _isNewTeam;
        /// <summary>
        /// Set only by LoadData; Save reads it to choose between Create and Save, so it relies on
        /// LoadData having set this flag together with Opponent.
        /// </summary>
        private bool IsNewTeam
        {
            set
            {
                if (_isNewTeam != value)
                {
                    _isNewTeam = value;
                    RaisePropertyChanged(() => IsNewTeam);
                }
            }
            get
            {
                return _isNewTeam;
            }
        }

        /// <summary>
        /// Gets or sets the selected opponent.
        /// </summary>
        private Opponent _opponent;
        /// <summary>
        /// Save validates this instance and passes it to the service as it is at the time of the
        /// call.
        /// </summary>
        public Opponent Opponent
        {
            set
            {
                if (_opponent != value)
                {
                    _opponent = value;
                    RaisePropertyChanged(() => Opponent);
                }
            }
            get
            {
                return _opponent;
            }
        }

        /// <summary>
        /// Gets or sets the text for the button that can be pressed in order to save a new or updated opponent.
        /// </summary>
        private string _buttonText;
        public string ButtonText
        {
            set
            {
                // Each setter raises PropertyChanged only when the value really changes;
                // string.Equals here is an ordinal comparison that accepts nulls on either side.
                if (!string.Equals(_buttonText, value))
                {
                    _buttonText = value;
                    RaisePropertyChanged(() => ButtonText);
                }
            }
            get
            {
                return _buttonText;
            }
        }

        /// <summary>
        /// Gets or sets the club name text.
        /// </summary>
        private string _clubNameText;
        public string ClubNameText
        {
            set
            {
                if (!string.Equals(_clubNameText, value))
                {
                    _clubNameText = value;
                    RaisePropertyChanged(() => ClubNameText);
                }
            }
            get
            {
                return _clubNameText;
            }
        }

        /// <summary>
        /// Gets or sets the team name text.
        /// </summary>
        private string _teamNameText;
        public string TeamNameText
        {
            set
            {
                if (!string.Equals(_teamNameText, value))
                {
                    _teamNameText = value;
                    RaisePropertyChanged(() => TeamNameText);
                }
            }
            get
            {
                return _teamNameText;
            }
        }

        /// <summary>
        /// Gets or sets the opponent no club name text.
        /// </summary>
        private string _clubNameIsMissingText;
        /// <summary>
        /// Alert message shown by Save, under the title ClubNameText, when the opponent's club name
        /// is null or empty.
        /// </summary>
        public string OpponentNoClubNameText
        {
            set
            {
                if (!string.Equals(_clubNameIsMissingText, value))
                {
                    _clubNameIsMissingText = value;
                    RaisePropertyChanged(() => OpponentNoClubNameText);
                }
            }
            get
            {
                return _clubNameIsMissingText;
            }
        }

        /// <summary>
        /// Gets or sets the team name is missing text.
        /// </summary>
        private string _teamNameIsMissingText;
        /// <summary>
        /// Alert message shown by Save, under the title TeamNameText, when the opponent's team name
        /// is null or empty.
        /// </summary>
        public string OpponentsNoTeamNameText
        {
            set
            {
                if (!string.Equals(_teamNameIsMissingText, value))
                {
                    _teamNameIsMissingText = value;
                    RaisePropertyChanged(() => OpponentsNoTeamNameText);
                }
            }
            get
            {
                return _teamNameIsMissingText;
            }
        }

        /// <summary>
        /// Gets or sets the city text.
        /// </summary>
        private string _cityText;
        public string CityText
        {
            set
            {
                if (!string.Equals(_cityText, value))
                {
                    _cityText = value;
                    RaisePropertyChanged(() => CityText);
                }
            }
            get
            {
                return _cityText;
            }
        }

        /// <summary>
        /// Gets or sets the country text.
        /// </summary>
        private string _countryText;
        public string CountryText
        {
            set
            {
                if (!string.Equals(_countryText, value))
                {
                    _countryText = value;
                    RaisePropertyChanged(() => CountryText);
                }
            }
            get
            {
                return _countryText;
            }
        }

        /// <summary>
        /// Reports the screen as "OpponentDetails" through the native resolver service each time
        /// this view model is constructed.
        /// </summary>
        private void TrackView()
        {
            var nativeResolverService = Mvx.Resolve<INativeResolverService>();
            nativeResolverService.TrackView("OpponentDetails");
        }

        /// <summary>
        /// Called by MvvmCross after construction with the navigation parameters.
        /// OpponentsViewModel sends "-1" for a new opponent and the opponent's Id as text for an
        /// edit.
        /// </summary>
        protected override void InitFromBundle(IMvxBundle parameters)
        {
            base.InitFromBundle(parameters);

            // An opponent has been selected.
            if (parameters.Data.ContainsKey("id"))
            {
                // int.Parse throws FormatException for a non-numeric id, while "-1" parses to -1
                // and so still takes the new-opponent path in LoadData.
                LoadData(int.Parse(parameters.Data["id"]));
            }
            else
            {
                // A missing id is treated the same as -1, a new opponent.
                LoadData(-1);
            }
        }

        /// <summary>
        /// Runs from the constructor, before InitFromBundle, so the labels exist before any data.
        /// The button label is set later in LoadData because it depends on the mode.
        /// </summary>
        private void LoadText()
        {
            Title = _textService.GetLocalizedText("Opponent");
            ClubNameText = _textService.GetLocalizedText("ClubName");
            TeamNameText = _textService.GetLocalizedText("TeamName");
            OpponentNoClubNameText = _textService.GetLocalizedText("OpponentNoClubName");
            OpponentsNoTeamNameText = _textService.GetLocalizedText("OpponentsNoTeamName");
            CityText = _textService.GetLocalizedText("City");
            CountryText = _textService.GetLocalizedText("Country");
        }

        /// <summary>
        /// -1 is the sentinel for a new opponent. Any other value, for example 5, goes to
        /// GetOpponent(5), and the screen then edits that record with the "Save" label.
        /// </summary>
        private void LoadData(int id)
        {
            if (id == -1)
            {
                Opponent = new Opponent();
                IsNewTeam = true;
                ButtonText = _textService.GetLocalizedText("Add");
            }
            else
            {
                IsNewTeam = false;
                Opponent = _opponentsService.GetOpponent(id);
                ButtonText = _textService.GetLocalizedText("Save");
            }
        }

        /// <summary>
        /// Returns false after showing an alert when validation fails, and true once the opponent
        /// was created or saved. The club name is checked first, so when both names are empty only
        /// the club-name alert appears.
        /// </summary>
        public bool Save()
        {
            if (string.IsNullOrEmpty(Opponent.ClubName))
            {
                UserDialogs.Instance.Alert(OpponentNoClubNameText, ClubNameText);
                return false;
            }

            if (string.IsNullOrEmpty(Opponent.TeamName))
            {
                UserDialogs.Instance.Alert(OpponentsNoTeamNameText, TeamNameText);
                return false;
            }

            // A new opponent goes to Create and publishes OpponentAddedMessage, and an existing
            // one goes to Save and publishes OpponentSavedMessage. OpponentsViewModel subscribes
            // to both messages to show its toast.
            if (IsNewTeam)
            {
                _opponentsService.Create(Opponent);
                var nativeResolverService = Mvx.Resolve<INativeResolverService>();
                // Both branches track an event with an empty label, so only the event name tells
                // an add from an update.
                nativeResolverService.TrackEvent("AddOpponent", string.Empty);
                _messenger.Publish(new OpponentAddedMessage(string.Empty));
            }
            else
            {
                _opponentsService.Save(Opponent);
                var nativeResolverService = Mvx.Resolve<INativeResolverService>();
                nativeResolverService.TrackEvent("UpdateOpponent", string.Empty);
                _messenger.Publish(new OpponentSavedMessage(string.Empty));
            }

            return true;
        }
    }
}
