/*
 * Drives step one of a match: the list of players taking part in it. InitFromBundle turns the "id"
 * entry into a match, and LoadData fetches that match's players from the play service, setting
 * NoPlayers when the list is empty. DoneCommand marks the player list as completed for the match
 * and reports a tracking event. ItemCommand opens the status screen for the tapped player.
 * LoadData relies on Match being set first, and only InitFromBundle sets it here.
 */
using System;
using System.Collections.Generic;

using Cirrious.CrossCore;
using Cirrious.CrossCore.UI;
using Cirrious.MvvmCross.ViewModels;
using VelmeRex.Core.Converters;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.MatchPlayService;
using VelmeRex.Core.Services.MatchService;
using VelmeRex.Core.Services.NativeResolver;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;

namespace VelmeRex.Core.ViewModels.Matches.PlayMatch
{
    /// <summary>
    /// Pushed onto the same match-action section stack as the hub screen that opens it.
    /// </summary>
    [RequestedPresentation(Section = Section.MatchAction, PresentationType = PresentationType.Stack)]
    public class MatchPlayerListViewModel : BaseViewModel
    {
        private readonly IMatchService _matchService;
        private readonly ITextService _textService;
        private readonly IMatchPlayService _matchPlayService;

        #region "fields"

        /// <summary>
        /// Set only in InitFromBundle. LoadData and UpdateList both pass it to the play service.
        /// </summary>
        private VelmeRex.Core.Models.Match _match;
        private string _buttonText;
        private string _noPlayersText;
        private IMvxCommand _doneCommand;
        private IMvxCommand _itemCommand;
        /// <summary>
        /// Holds the list the play service returned. Assigning a different list instance raises the
        /// change notification.
        /// </summary>
        private List<MatchPlayer> _players;
        private bool _noPlayers;

        #endregion

        /// <summary>
        /// Loads no data. Match and Players stay null until InitFromBundle finds an id.
        /// </summary>
        public MatchPlayerListViewModel()
        {
            _textService = Mvx.Resolve<ITextService>();

            _matchPlayService = Mvx.Resolve<IMatchPlayService>();
            _matchService = Mvx.Resolve<IMatchService>();

            LoadText();

            // DoneCommand takes no parameter. ItemCommand receives the tapped MatchPlayer.
            DoneCommand = new MvxCommand(UpdateList);
            ItemCommand = new MvxCommand<MatchPlayer>(OnItem);

            TrackView();
        }

        #region "properties"

        public VelmeRex.Core.Models.Match Match
        {
            get { return _match; }
            set
            {
                if (_match == value)
                {
                    return;
                }

                _match = value;
                RaisePropertyChanged(() => Match);
            }
        }

        public string ButtonText
        {
            get { return _buttonText; }
            set
            {
                if (string.Equals(_buttonText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _buttonText = value;
                RaisePropertyChanged(() => ButtonText);
            }
        }

        public string NoPlayersText
        {
            get { return _noPlayersText; }
            set
            {
                if (string.Equals(_noPlayersText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _noPlayersText = value;
                RaisePropertyChanged(() => NoPlayersText);
            }
        }

        public IMvxCommand DoneCommand
        {
            get { return _doneCommand; }
            set
            {
                if (_doneCommand == value)
                {
                    return;
                }

                _doneCommand = value;
                RaisePropertyChanged(() => DoneCommand);
            }
        }

        public IMvxCommand ItemCommand
        {
            get { return _itemCommand; }
            set
            {
                if (_itemCommand == value)
                {
                    return;
                }

                _itemCommand = value;
                RaisePropertyChanged(() => ItemCommand);
            }
        }

        public List<MatchPlayer> Players
        {
            get { return _players; }
            set
            {
                if (_players == value)
                {
                    return;
                }

                _players = value;
                RaisePropertyChanged(() => Players);
            }
        }

        /// <summary>
        /// True only when the fetched list has zero entries.
        /// </summary>
        public bool NoPlayers
        {
            get { return _noPlayers; }
            set
            {
                if (_noPlayers == value)
                {
                    return;
                }

                _noPlayers = value;
                RaisePropertyChanged(() => NoPlayers);
            }
        }

        #endregion

        #region "view"

        private void TrackView()
        {
            Mvx.Resolve<INativeResolverService>().TrackView("MatchActionStep1");
        }

        #endregion

        #region "text"

        private void LoadText()
        {
            Title = _textService.GetLocalizedText("PlayersList");
            ButtonText = _textService.GetLocalizedText("Done");
            NoPlayersText = _textService.GetLocalizedText("PlayerListNoPlayers");
        }

        #endregion

        #region "load data"

        protected override void InitFromBundle(IMvxBundle parameters)
        {
            base.InitFromBundle(parameters);

            // Without "id", no match or players are loaded. The value is the match id that
            // MatchActionViewModel sends as text.
            if (parameters.Data.ContainsKey("id"))
            {
                Match = _matchService.GetMatch(Convert.ToInt32(parameters.Data["id"]));

                LoadData();
            }
        }

        /// <summary>
        /// Requires Match to be set. Reading Count throws if the service returns null.
        /// </summary>
        public void LoadData()
        {
            Players = _matchPlayService.GetMatchPlayers(Match);
            NoPlayers = Players.Count == 0;
        }

        #endregion

        #region "commands"

        /// <summary>
        /// Marks the list complete, then reports "CompleteMatchActionStep1". It neither reloads nor
        /// navigates. The hub's step-two gate reads Match.PlayerListCompleted in its own LoadData.
        /// </summary>
        public void UpdateList()
        {
            _matchPlayService.MarkMatchPlayerListComplete(Match);

            Mvx.Resolve<INativeResolverService>().TrackEvent("CompleteMatchActionStep1", string.Empty);
        }

        public void OnItem(MatchPlayer matchPlayer)
        {
            var bundle = new MvxBundle();

            // Sends the match player's own Id, not the match id, under the same "id" key.
            bundle.Data.Add("id", string.Empty + matchPlayer.Id);

            ShowViewModel<MatchPlayerStatusViewModel>(bundle);
        }

        #endregion
    }
}
