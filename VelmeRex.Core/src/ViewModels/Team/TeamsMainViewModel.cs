/*
 * Backs the team screen: it loads the player list and exposes localized labels for the view. It
 * also handles deleting, opening and adding players, and navigating to settings. The constructor
 * resolves the text, player and messenger services, wires DeleteCommand and fills every label
 * through LoadText, so labels are set before the view binds. LoadData must run before
 * GetNewPlayerIndex, which walks the Players list that LoadData fills. A confirmed delete goes
 * through the player service, sets PlayerDeleted and publishes a PlayerUpdatedMessage whose text
 * joins a title and a body with '|'.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acr.UserDialogs;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.ViewModels;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Messages;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.NativeResolver;
using VelmeRex.Core.Services.PlayerService;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;
using VelmeRex.Core.ViewModels.Settings;

namespace VelmeRex.Core.ViewModels.Team
{
    [RequestedPresentation(Section = Section.Main, PresentationType = PresentationType.Stack)]
    public class TeamsMainViewModel : BaseViewModel
    {
        private readonly IMvxMessenger _mvxMessenger;
        private readonly IPlayerService _playerService;
        private readonly ITextService _textService;
        private bool _noPlayers;
        private bool _playerDeleted;
        private List<Player> _players;
        private string _confirmDeleteText;
        private string _playerDeletedText;
        private string _deleteText;
        private string _addPlayerText;
        private string _noPlayersText;
        private MvxCommand<Player> _deleteCommand;

        public TeamsMainViewModel()
        {
            _textService = Mvx.Resolve<ITextService>();
            _playerService = Mvx.Resolve<IPlayerService>();
            _mvxMessenger = Mvx.Resolve<IMvxMessenger>();

            DeleteCommand = new MvxCommand<Player>(HandleDeleteCommand);

            LoadText();
        }

        public bool NoPlayers
        {
            get { return _noPlayers; }
            set
            {
                if (_noPlayers == value) return;
                _noPlayers = value;
                RaisePropertyChanged(() => NoPlayers);
            }
        }

        /// <summary>
        /// Raises a change only when the value flips. After the first confirmed delete it stays
        /// true, so later deletes send no further notification for it.
        /// </summary>
        public bool PlayerDeleted
        {
            get { return _playerDeleted; }
            set
            {
                if (_playerDeleted == value) return;
                _playerDeleted = value;
                RaisePropertyChanged(() => PlayerDeleted);
            }
        }

        public List<Player> Players
        {
            get { return _players; }
            set
            {
                if (_players == value) return;
                _players = value;
                RaisePropertyChanged(() => Players);
            }
        }

        public string ConfirmDeleteText
        {
            get { return _confirmDeleteText; }
            set
            {
                if (string.Equals(_confirmDeleteText, value)) return;
                _confirmDeleteText = value;
                RaisePropertyChanged(() => ConfirmDeleteText);
            }
        }

        public string PlayerDeletedText
        {
            get { return _playerDeletedText; }
            set
            {
                if (string.Equals(_playerDeletedText, value)) return;
                _playerDeletedText = value;
                RaisePropertyChanged(() => PlayerDeletedText);
            }
        }

        public string DeleteText
        {
            get { return _deleteText; }
            set
            {
                if (string.Equals(_deleteText, value)) return;
                _deleteText = value;
                RaisePropertyChanged(() => DeleteText);
            }
        }

        public string AddPlayerText
        {
            get { return _addPlayerText; }
            set
            {
                if (string.Equals(_addPlayerText, value)) return;
                _addPlayerText = value;
                RaisePropertyChanged(() => AddPlayerText);
            }
        }

        public string NoPlayersText
        {
            get { return _noPlayersText; }
            set
            {
                if (string.Equals(_noPlayersText, value)) return;
                _noPlayersText = value;
                RaisePropertyChanged(() => NoPlayersText);
            }
        }

        public MvxCommand<Player> DeleteCommand
        {
            get { return _deleteCommand; }
            set
            {
                if (_deleteCommand == value) return;
                _deleteCommand = value;
                RaisePropertyChanged(() => DeleteCommand);
            }
        }

        public void TrackView()
        {
            Mvx.Resolve<INativeResolverService>().TrackView("Team");
        }

        private void LoadText()
        {
            Title = _textService.GetLocalizedText("Team");

            ConfirmDeleteText = _textService.GetLocalizedText("PlayerDeleteConfirm");
            PlayerDeletedText = _textService.GetLocalizedText("PlayerDelete");
            DeleteText = _textService.GetLocalizedText("Delete");
            NoPlayersText = _textService.GetLocalizedText("NoPlayersAvailable");
            AddPlayerText = _textService.GetLocalizedText("AddPlayer");
        }

        public void LoadData()
        {
            // GetTeam is expected to return a list rather than null, because Any() on null throws;
            // an empty list sets NoPlayers to true.
            Players = _playerService.GetTeam();
            NoPlayers = !Players.Any();
        }

        public void NavigateToDetailViewModel(Player player)
        {
            var parameters = new MvxBundle();

            // The id travels as a string in the bundle: a player with Id 7 is sent as "7", and a
            // null player is sent as "-1".
            if (player != null)
            {
                parameters.Data.Add("id", string.Empty + player.Id);
            }
            else
                parameters.Data.Add("id", "-1");

            ShowViewModel<PlayerViewModel>(parameters);
        }

        private async void HandleDeleteCommand(Player player)
        {
            var okCancelConfig = new ConfirmConfig();
            okCancelConfig.Title = DeleteText;
            okCancelConfig.Message = ConfirmDeleteText;
            // Awaits the user's answer to a dialog titled with DeleteText and showing
            // ConfirmDeleteText; cancelling leaves the player and all state untouched.
            var clickYes = await UserDialogs.Instance.ConfirmAsync(okCancelConfig);
            if (clickYes)
            {
                _playerService.Delete(player);
                // Only iOS shows a toast here; on other platforms the message published below is
                // the only notice this method sends.
                if(Session.Instance.Platform==Platform.iOS)
                    Session.Instance.ShowToast(_textService.GetLocalizedText("Deleted"),PlayerDeletedText);
                PlayerDeleted = true;
                Mvx.Resolve<INativeResolverService>().TrackEvent("DeletePlayer", string.Empty);
                // The message text is the localized "Deleted" word, a '|' and PlayerDeletedText,
                // the same title|body shape that MatchesViewModel splits for its toasts.
                _mvxMessenger.Publish(
                    new PlayerUpdatedMessage(
                        _textService.GetLocalizedText("Deleted") + "|" + PlayerDeletedText));
            }
        }

        /// <summary>
        /// Returns the position in Players of the player the service reports as newest; for example
        /// ids [3, 8, 5] with newest id 5 give 2. Needs LoadData to have filled Players first. When
        /// the id is absent the result is 0, the same as when the newest player is first in the
        /// list.
        /// </summary>
        public int GetNewPlayerIndex()
        {
            var playerId = _playerService.GetNewestPlayer().Id;
            var index = 0;
            foreach (var player in Players)
            {
                if (player.Id.Equals(playerId))
                {
                    return index;
                }
                index++;
            }
            return 0;
        }

        /// <summary>
        /// Only an iOS tablet opens SettingsViewModel; an iOS phone and every non-iOS call open
        /// SettingsMainViewModel.
        /// </summary>
        public void NavigateToSettingsView(bool onIos)
        {
            if (onIos)
            {
                if (Session.Instance.IsTablet)
                    ShowViewModel<SettingsViewModel>();
                else
                    ShowViewModel<SettingsMainViewModel>();
            }
            else
            {
                ShowViewModel<SettingsMainViewModel>();
            }
        }
    }
}
