/*
 * Shows the new matches of one match type (competition, cup or friendly) and lets the user open,
 * edit, add or delete them. The constructor resolves the services, wires the two commands and
 * loads every localized label, and MatchType must be set before LoadData because it picks which
 * match service call fills Matches. Tapping an item opens an action sheet that leads to
 * GoToMatchAction or GoToMatchDetails. A confirmed delete calls the service, tracks an event,
 * shows a toast and then calls LoadData again. Navigation passes values as strings in an
 * MvxBundle, with the match type sent as its integer value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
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

namespace VelmeRex.Core.ViewModels.Matches
{
    /// <summary>
    /// Every bindable property here raises a change notification only when its value actually
    /// changes.
    /// </summary>
    public class MatchesNewViewModel : BaseViewModel
    {
        private readonly IMatchService _matchService;
        private readonly ITextService _textService;

        bool noMatches;
        public bool NoMatches
        {
            get { return noMatches; }
            set
            {
                if (noMatches == value)
                    return;

                noMatches = value;
                RaisePropertyChanged(() => NoMatches);
            }
        }

        List<Match> matches;
        public List<Match> Matches
        {
            get { return matches; }
            set
            {
                // This is a reference comparison, so assigning the same list instance again raises
                // no change, and the view would not hear about items edited in place.
                if (matches == value)
                    return;

                matches = value;
                RaisePropertyChanged(() => Matches);
            }
        }


        string noMatchesText;
        public string NoMatchesText
        {
            get { return noMatchesText; }
            set
            {
                // The text setters compare ignoring case, so a new value that differs only in
                // letter case is dropped, e.g. "Delete" after "DELETE" keeps "DELETE" and raises
                // nothing.
                if (string.Equals(noMatchesText, value, StringComparison.OrdinalIgnoreCase))
                    return;

                noMatchesText = value;
                RaisePropertyChanged(() => NoMatchesText);
            }
        }

        string matchDeletedText;
        public string MatchDeletedText
        {
            get { return matchDeletedText; }
            set
            {
                if (string.Equals(matchDeletedText, value, StringComparison.OrdinalIgnoreCase))
                    return;

                matchDeletedText = value;
                RaisePropertyChanged(() => MatchDeletedText);
            }
        }

        string confirmDeleteText;
        public string ConfirmDeleteText
        {
            get { return confirmDeleteText; }
            set
            {
                if (string.Equals(confirmDeleteText, value, StringComparison.OrdinalIgnoreCase))
                    return;

                confirmDeleteText = value;
                RaisePropertyChanged(() => ConfirmDeleteText);
            }
        }

        string deleteText;
        public string DeleteText
        {
            get { return deleteText; }
            set
            {
                if (string.Equals(deleteText, value, StringComparison.OrdinalIgnoreCase))
                    return;

                deleteText = value;
                RaisePropertyChanged(() => DeleteText);
            }
        }
        string addMatchText;
        public string AddMatchText
        {
            get { return addMatchText; }
            set
            {
                if (string.Equals(addMatchText, value, StringComparison.OrdinalIgnoreCase))
                    return;

                addMatchText = value;
                RaisePropertyChanged(() => AddMatchText);
            }
        }

        MvxCommand<Match> itemCommand;
        public MvxCommand<Match> ItemCommand
        {
            get { return itemCommand; }
            set
            {
                if (itemCommand == value)
                    return;

                itemCommand = value;
                RaisePropertyChanged(() => ItemCommand);
            }
        }

        MvxCommand<Match> deleteCommand;
        public MvxCommand<Match> DeleteCommand
        {
            get { return deleteCommand; }
            set
            {
                if (deleteCommand == value)
                    return;

                deleteCommand = value;
                RaisePropertyChanged(() => DeleteCommand);
            }
        }

        /// <summary>
        /// LoadData reads this to choose the service call, and the navigation methods send it as
        /// "type", e.g. as "1" if its integer value is 1.
        /// </summary>
        MatchType matchType;
        public MatchType MatchType
        {
            get { return matchType; }
            set
            {
                if (matchType == value)
                    return;

                matchType = value;
                RaisePropertyChanged(() => MatchType);
            }
        }

        string cancelText;
        public string CancelText
        {
            get { return cancelText; }
            set
            {
                if (string.Equals(cancelText, value, StringComparison.OrdinalIgnoreCase))
                    return;

                cancelText = value;
                RaisePropertyChanged(() => CancelText);
            }
        }

        string goToMatchText;
        public string GoToMatchText
        {
            get { return goToMatchText; }
            set
            {
                if (string.Equals(goToMatchText, value, StringComparison.OrdinalIgnoreCase))
                    return;

                goToMatchText = value;
                RaisePropertyChanged(() => GoToMatchText);
            }
        }

        string editMatchText;
        public string EditMatchText
        {
            get { return editMatchText; }
            set
            {
                if (string.Equals(editMatchText, value, StringComparison.OrdinalIgnoreCase))
                    return;

                editMatchText = value;
                RaisePropertyChanged(() => EditMatchText);
            }
        }

        string actionText;
        public string ActionText
        {
            get { return actionText; }
            set
            {
                if (string.Equals(actionText, value, StringComparison.OrdinalIgnoreCase))
                    return;

                actionText = value;
                RaisePropertyChanged(() => ActionText);
            }
        }

        public MatchesNewViewModel()
        {
            // Both services must be resolved before LoadText runs, because LoadText reads every
            // label through _textService.
            _textService = Mvx.Resolve<ITextService>();
            _matchService = Mvx.Resolve<IMatchService>();

            ItemCommand = new MvxCommand<Match>(OnItemCommand);
            DeleteCommand = new MvxCommand<Match>(OnDeleteCommand);

            // Labels are read once here, so the texts keep the values they had when this view
            // model was built.
            LoadText();
        }

        public void TrackView()
        {
            // The native service is resolved on each call rather than held in a field.
            var nativeService = Mvx.Resolve<INativeResolverService>();
            nativeService.TrackView("MatchesNew");
        }

        public void LoadData()
        {
            // There is no default case, so a MatchType outside these three leaves Matches holding
            // whatever it held before.
            switch (MatchType)
            {
                case MatchType.Competition:
                    Matches = _matchService.GetNewCompetitionMatches();
                    break;
                case MatchType.Cup:
                    Matches = _matchService.GetNewCupMatches();
                    break;
                case MatchType.Friendly:
                    Matches = _matchService.GetNewFriendlyMatches();
                    break;
            }
            // This overwrites each returned match's FormattedResultDescription with its
            // FormattedDate, changing the Match objects the service handed back.
            foreach (var item in Matches)
                item.FormattedResultDescription = item.FormattedDate;

            // An empty list sets NoMatches to true, which the view can use to show NoMatchesText.
            NoMatches = !Matches.Any();
        }

        private void LoadText()
        {
            Title = _textService.GetLocalizedText("NewMatches");
            ConfirmDeleteText = _textService.GetLocalizedText("MatchDeleteConfirm");
            MatchDeletedText = _textService.GetLocalizedText("MatchDelete");
            DeleteText = _textService.GetLocalizedText("Delete");
            NoMatchesText = _textService.GetLocalizedText("NoMatchesAvailable");

            AddMatchText = _textService.GetLocalizedText("AddMatch");
            CancelText = _textService.GetLocalizedText("Cancel");
            GoToMatchText = _textService.GetLocalizedText("ActionGoToMatch");
            EditMatchText = _textService.GetLocalizedText("ActionEditMatch");
            ActionText = _textService.GetLocalizedText("Action");
        }

        /// <summary>
        /// As async void this cannot be awaited, so the caller returns at once and navigation
        /// happens about 250 ms later.
        /// </summary>
        public async void GoToMatchDetails(Match match)
        {
            await Task.Delay(250);

            var b = new MvxBundle();
            // Concatenating with string.Empty turns the Id into bundle text, e.g. Id 42 becomes
            // "42".
            b.Data.Add("id", string.Empty + match.Id);
            b.Data.Add("type", string.Empty + (int)MatchType);
            ShowViewModel<MatchViewModel>(b);
        }

        public void GoToMatchAction(Match match)
        {
            var b = new MvxBundle();
            b.Data.Add("id", string.Empty + match.Id);
            // Only the id is sent here; unlike the edit path, MatchType is not passed to
            // MatchActionViewModel.
            ShowViewModel<PlayMatch.MatchActionViewModel>(b);
        }

        public void AddMatch()
        {
            var b = new MvxBundle();
            // The id is "-1" here, where the other navigation methods pass a match's Id, while the
            // type is sent the same way.
            b.Data.Add("id", "-1");
            b.Data.Add("type", string.Empty + (int)MatchType);
            ShowViewModel<MatchViewModel>(b);
        }

        private void OnItemCommand(Match match)
        {
            // Both option lambdas capture the tapped match, so the chosen action runs on that
            // item, and the Cancel option has no action.
            UserDialogs.Instance.ActionSheet(new ActionSheetConfig
                {
                    Title = ActionText,
                    Options =
                        {
                            new ActionSheetOption(GoToMatchText, () => GoToMatchAction(match)),
                            new ActionSheetOption(EditMatchText, () => GoToMatchDetails(match)),
                        },
                    Cancel = new ActionSheetOption(CancelText)
                }
            );
        }

        /// <summary>
        /// MvxCommand takes a synchronous action, so this async void wrapper starts the awaitable
        /// HandleDeleteCommand and does not wait for it to finish.
        /// </summary>
        private async void OnDeleteCommand(Match match)
        {
            await HandleDeleteCommand(match);
        }

        /// <summary>
        /// This is the awaitable form of the delete flow, so a caller can wait for the
        /// confirmation, the deletion and the reload to finish.
        /// </summary>
        public async Task HandleDeleteCommand(Match match)
        {
            if (
                await
                    UserDialogs.Instance.ConfirmAsync(new ConfirmConfig
                        {
                            Title = DeleteText,
                            Message = ConfirmDeleteText
                        }))
            {
                // These steps run only if the user confirms, and the deletion comes before
                // LoadData so the reloaded list no longer holds the match.
                _matchService.DeleteMatch(match);
                var nativeService = Mvx.Resolve<INativeResolverService>();
                nativeService.TrackEvent("DeleteMatch",string.Empty);

                // The toast's first text is fetched now for "Deleted", while its second is
                // MatchDeletedText, which was loaded in the constructor.
                Session.Instance.ShowToast(_textService.GetLocalizedText("Deleted"), MatchDeletedText);
                // Reloading also recomputes NoMatches, so deleting the last match switches the
                // view to its empty state.
                LoadData();
            }
        }
    }
}
