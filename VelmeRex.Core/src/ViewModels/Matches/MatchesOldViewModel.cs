/*
 * Lists the played matches of one kind and labels each with its score and a localized win, loss or
 * draw word; the user can open a match or delete it. The constructor resolves the text and match
 * services, loads every localized string and wires the two commands. MatchType has to be set
 * before LoadData runs, because LoadData picks the service query from it. A confirmed delete
 * removes the match, records an event, shows a toast and then calls LoadData again, so the list
 * and the empty flag refresh.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.MatchService;
using VelmeRex.Core.Services.NativeResolver;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;
using VelmeRex.Core.ViewModels.Matches.PlayMatch;

namespace VelmeRex.Core.ViewModels.Matches
{
    public class MatchesOldViewModel : BaseViewModel
    {
        private readonly IMatchService _matchService;
        private readonly ITextService _textService;
        private List<Match> _matches;
        private bool _noMatches;
        private string _noMatchesText;
        private MvxCommand<Match> _itemClickCommand;
        private MvxCommand<Match> _deleteCommand;
        private MatchType _matchType;
        private string _matchDeletedText;
        private string _confirmDeleteText;
        private string _deleteText;
        public MatchesOldViewModel()
        {
            _textService = Mvx.Resolve<ITextService>();
            _matchService = Mvx.Resolve<IMatchService>();
            LoadText();

            ItemClickCommand = new MvxCommand<Match>(OnItemClick);
            DeleteCommand = new MvxCommand<Match>(OnDeleteCommand);
        }

        #region MVVM Members

        public List<Match> Matches
        {
            get { return _matches; }
            set
            {
                // This compares references, so assigning the list instance that is already held
                // raises no notification, even if its items have changed.
                if (_matches == value) return;
                _matches = value;
                RaisePropertyChanged("Matches");
            }
        }

        public bool NoMatches
        {
            get { return _noMatches; }
            set
            {
                if (_noMatches == value) return;
                _noMatches = value;
                RaisePropertyChanged("NoMatches");
            }
        }

        public string NoMatchesText
        {
            get { return _noMatchesText; }
            set
            {
                if (string.Equals(_noMatchesText, value)) return;
                _noMatchesText = value;
                RaisePropertyChanged("NoMatchesText");
            }
        }

        public MvxCommand<Match> ItemClickCommand
        {
            get { return _itemClickCommand; }
            set
            {
                if (_itemClickCommand == value) return;
                _itemClickCommand = value;
                RaisePropertyChanged("ItemClickCommand");
            }
        }

        public MvxCommand<Match> DeleteCommand
        {
            get { return _deleteCommand; }
            set
            {
                if (_deleteCommand == value) return;
                _deleteCommand = value;
                RaisePropertyChanged("DeleteCommand");
            }
        }

        public MatchType MatchType
        {
            get { return _matchType; }
            set
            {
                if (_matchType == value) return;
                _matchType = value;
                RaisePropertyChanged("MatchType");
            }
        }

        public string MatchDeletedText
        {
            get { return _matchDeletedText; }
            set
            {
                if (string.Equals(_matchDeletedText, value)) return;
                _matchDeletedText = value;
                RaisePropertyChanged("MatchDeletedText");
            }
        }

        public string ConfirmDeleteText
        {
            get { return _confirmDeleteText; }
            set
            {
                if (string.Equals(_confirmDeleteText, value)) return;
                _confirmDeleteText = value;
                RaisePropertyChanged("ConfirmDeleteText");
            }
        }

        public string DeleteText
        {
            get { return _deleteText; }
            set
            {
                if (string.Equals(_deleteText, value)) return;
                _deleteText = value;
                RaisePropertyChanged("DeleteText");
            }
        }
        #endregion MVVM Members

        /// <summary>
        /// Reports a screen view under the fixed name "MatchesOld" through the native resolver
        /// service.
        /// </summary>
        public void TrackView()
        {
            Mvx.Resolve<INativeResolverService>().TrackView("MatchesOld");
        }

        /// <summary>
        /// Looks up each string by its key once: the screen title, the empty-list message, the
        /// confirm and deleted messages, and the delete button text.
        /// </summary>
        private void LoadText()
        {
            Title = _textService.GetLocalizedText("PlayedMatches");
            NoMatchesText = _textService.GetLocalizedText("NoMatchesPlayed");
            ConfirmDeleteText = _textService.GetLocalizedText("ConfirmDeletePlayedMatch");
            MatchDeletedText = _textService.GetLocalizedText("MatchDelete");
            DeleteText = _textService.GetLocalizedText("Delete");
        }

        /// <summary>
        /// A MatchType other than Competition, Cup or Friendly leaves Matches as it was.
        /// </summary>
        public void LoadData()
        {
            switch (MatchType)
            {
                case MatchType.Competition:
                    Matches = _matchService.GetPlayedCompetitionMatches();
                    break;
                case MatchType.Cup:
                    Matches = _matchService.GetPlayedCupMatches();
                    break;
                case MatchType.Friendly:
                    Matches = _matchService.GetPlayedFriendlyMatches();
                    break;
            }

            // Matches has already been assigned here, so the labels below are written onto the
            // same match objects that the property holds.
            foreach (var match in Matches)
            {
                var goalsAhead = _matchService.GetGoalsAheadCountForMatch(match);
                var goalsAgainst = _matchService.GetGoalsAgainstCountForMatch(match);

                // Example: 3 goals ahead and 1 against gives "(3 - 1) " plus the Win text, and 1
                // and 3 gives "(1 - 3) " plus the Loss text; in a draw both counts are equal, so
                // the reversed order in that branch still prints a pair such as "(2 - 2)".
                if (goalsAhead > goalsAgainst)
                    match.FormattedResultDescription = "(" + goalsAhead + " - " + goalsAgainst + ") " + _textService.GetLocalizedText("Win");
                else if (goalsAgainst > goalsAhead)
                    match.FormattedResultDescription = "(" + goalsAhead + " - " + goalsAgainst + ") " + _textService.GetLocalizedText("Loss");
                else
                    match.FormattedResultDescription = "(" + goalsAgainst + " - " + goalsAhead + ") " + _textService.GetLocalizedText("Draw");
            }

            // This is set after the labels are written, so the empty message shows only when the
            // chosen query returned no match.
            NoMatches = !Matches.Any();
        }

        private void OnItemClick(Match match)
        {
            var bundle = new MvxBundle();
            // Concatenating with string.Empty turns the numeric id into its text form, because the
            // bundle data holds strings.
            bundle.Data.Add("id", string.Empty + match.Id);
            
            ShowViewModel<MatchActionViewModel>(bundle);
        }

        /// <summary>
        /// Commands need a void handler, so this wrapper awaits HandleDeleteCommand, which stays
        /// public and returns a Task so that it can be awaited directly.
        /// </summary>
        private async void OnDeleteCommand(Match match)
        {
            await HandleDeleteCommand(match);
        }

        public async Task HandleDeleteCommand(Match match)
        {
            // Nothing changes unless the user confirms; the dialog uses the Delete text as its
            // title and the confirm text as its message.
            if (await UserDialogs.Instance.ConfirmAsync(new ConfirmConfig
            {
                Title = DeleteText,
                Message = ConfirmDeleteText
            }))
            {
                // The order is delete, record the analytics event, show the toast, then reload, so
                // the refreshed list no longer holds the deleted match.
                _matchService.DeleteMatch(match);
                Mvx.Resolve<INativeResolverService>().TrackEvent("DeleteMatch", string.Empty);
                Session.Instance.ShowToast(_textService.GetLocalizedText("Deleted"), MatchDeletedText);
                LoadData();
            }
        }
    }
}
