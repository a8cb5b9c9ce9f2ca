/*
 * Backs a modal list of opponents from which the user opens, adds or deletes an opponent. Tapping
 * an item or calling AddOpponent navigates to OpponentViewModel with an "id" parameter, which is
 * the opponent's Id or "-1". A long press asks for confirmation, deletes through the opponents
 * service and reloads the list. LoadData fetches all opponents, marks the one whose Id matches the
 * given id as selected and sets NoOpponents for the empty state. Between RegisterForMessages and
 * UnregisterForMessages, the added and saved messages published by OpponentViewModel each show a
 * toast.
 */
using Acr.UserDialogs;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.ViewModels;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Messages;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.NativeResolver;
using VelmeRex.Core.Services.Opponents;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace VelmeRex.Core.ViewModels.Matches.Opponents
{
    [RequestedPresentation(Section = Section.Main, PresentationType = PresentationType.Modal)]
    public class OpponentsViewModel : BaseViewModel
    {
        private readonly IMvxMessenger _messenger;
        private readonly IOpponentsService _opponentsService;
        private readonly ITextService _textService;
        /// <summary>
        /// Subscription tokens are kept in fields because MvvmCross messenger subscriptions are
        /// held weakly by default and last only while their token is referenced.
        /// UnregisterForMessages unsubscribes with these tokens and disposes them.
        /// </summary>
        private MvxSubscriptionToken _opponentAddedToken;
        private MvxSubscriptionToken _opponentSavedToken;

        public OpponentsViewModel()
        {
            _textService = Mvx.Resolve<ITextService>();
            _messenger = Mvx.Resolve<IMvxMessenger>();
            _opponentsService = Mvx.Resolve<IOpponentsService>();

            // Both commands are created once here; each receives the Opponent of the touched list
            // row.
            ItemClickCommand = new MvxCommand<Opponent>(OnItemClick);
            ItemLongClickCommand = new MvxCommand<Opponent>(OnItemLongClick);

            LoadText();

            TrackView();
        }

        /// <summary>
        /// Gets or sets a value indicating whether there are any opponents available.
        /// </summary>
        private bool _noOpponents;
        /// <summary>
        /// True when the last LoadData call returned an empty list, so the view can show
        /// NoOpponentsText instead of the list.
        /// </summary>
        public bool NoOpponents
        {
            set
            {
                if (_noOpponents != value)
                {
                    _noOpponents = value;
                    RaisePropertyChanged(() => NoOpponents);
                }
            }
            get
            {
                return _noOpponents;
            }
        }

        /// <summary>
        /// Gets or sets the text that is being displayed when there are no opponents to display.
        /// </summary>
        private string _noOpponentsText;
        public string NoOpponentsText
        {
            set
            {
                if (!string.Equals(_noOpponentsText, value))
                {
                    _noOpponentsText = value;
                    RaisePropertyChanged(() => NoOpponentsText);
                }
            }
            get
            {
                return _noOpponentsText;
            }
        }

        /// <summary>
        /// Gets or sets the opponents available.
        /// </summary>
        private List<Opponent> _opponents;
        /// <summary>
        /// Replaced as a whole by LoadData. PropertyChanged fires only when a different list
        /// reference is assigned, not when items inside the list change.
        /// </summary>
        public List<Opponent> Opponents
        {
            set
            {
                if (_opponents != value)
                {
                    _opponents = value;
                    RaisePropertyChanged(() => Opponents);
                }
            }
            get
            {
                return _opponents;
            }
        }

        private MvxCommand<Opponent> _itemClickCommand;
        /// <summary>
        /// Gets or sets the item click command.
        /// </summary>
        /// <value>The item click command.</value>
        public MvxCommand<Opponent> ItemClickCommand
        {
            set
            {
                if (_itemClickCommand != value)
                {
                    _itemClickCommand = value;
                    RaisePropertyChanged(() => ItemClickCommand);
                }
            }
            get
            {
                return _itemClickCommand;
            }
        }


        private MvxCommand<Opponent> _itemLongClickCommand;
        /// <summary>
        /// Gets or sets the item long click command.
        /// </summary>
        /// <value>The item long click command.</value>
        public MvxCommand<Opponent> ItemLongClickCommand
        {
            set
            {
                if (_itemLongClickCommand != value)
                {
                    _itemLongClickCommand = value;
                    RaisePropertyChanged(() => ItemLongClickCommand);
                }
            }
            get
            {
                return _itemLongClickCommand;
            }
        }

        /// <summary>
        /// Gets or sets the delete text.
        /// </summary>
        private string _deleteText;
        public string DeleteText
        {
            set
            {
                if (!string.Equals(_deleteText, value))
                {
                    _deleteText = value;
                    RaisePropertyChanged(() => DeleteText);
                }
            }
            get
            {
                return _deleteText;
            }
        }

        /// <summary>
        /// Gets or sets the confirm delete text.
        /// </summary>
        private string _confirmDeleteText;
        public string ConfirmDeleteText
        {
            set
            {
                if (!string.Equals(_confirmDeleteText, value))
                {
                    _confirmDeleteText = value;
                    RaisePropertyChanged(() => ConfirmDeleteText);
                }
            }
            get
            {
                return _confirmDeleteText;
            }
        }

        /// <summary>
        /// Gets or sets the opponent deleted text.
        /// </summary>
        private string _opponentDeletedText;
        public string OpponentDeletedText
        {
            set
            {
                if (!string.Equals(_opponentDeletedText, value))
                {
                    _opponentDeletedText = value;
                    RaisePropertyChanged(() => OpponentDeletedText);
                }
            }
            get
            {
                return _opponentDeletedText;
            }
        }

        /// <summary>
        /// Gets or sets the opponent was added text.
        /// </summary>
        private string _opponentAddedText;
        public string OpponentAddedText
        {
            set
            {
                if (!string.Equals(_opponentAddedText, value))
                {
                    _opponentAddedText = value;
                    RaisePropertyChanged(() => OpponentAddedText);
                }
            }
            get
            {
                return _opponentAddedText;
            }
        }

        /// <summary>
        /// Gets or sets the opponent was saved text.
        /// </summary>
        private string _opponentSavedText;
        public string OpponentSavedText
        {
            set
            {
                if (!string.Equals(_opponentSavedText, value))
                {
                    _opponentSavedText = value;
                    RaisePropertyChanged(() => OpponentSavedText);
                }
            }
            get
            {
                return _opponentSavedText;
            }
        }

        /// <summary>
        /// Gets or sets the add text.
        /// </summary>
        private string _addText;
        public string AddText
        {
            set
            {
                if (!string.Equals(_addText, value))
                {
                    _addText = value;
                    RaisePropertyChanged(() => AddText);
                }
            }
            get
            {
                return _addText;
            }
        }

        /// <summary>
        /// Gets or sets the id of the current selected opponent.
        /// </summary>
        private int _currentOpponentId;
        /// <summary>
        /// Set from the bundle in InitFromBundle and reused by OnItemLongClick, so the reloaded
        /// list keeps the same item marked. It stays 0 when no id was passed.
        /// </summary>
        public int CurrentOpponentId
        {
            set
            {
                if (_currentOpponentId != value)
                {
                    _currentOpponentId = value;
                    RaisePropertyChanged(() => CurrentOpponentId);
                }
            }
            get
            {
                return _currentOpponentId;
            }
        }

        /// <summary>
        /// Reports the screen as "Opponents" through the native resolver service on every
        /// construction.
        /// </summary>
        private void TrackView()
        {
            var nativeResolverService = Mvx.Resolve<INativeResolverService>();
            nativeResolverService.TrackView("Opponents");
        }

        /// <summary>
        /// Convert.ToInt32 throws FormatException for non-numeric text. This method only records
        /// the id; the list itself is filled by the public LoadData, which is not called here.
        /// </summary>
        protected override void InitFromBundle(IMvxBundle parameters)
        {
            base.InitFromBundle(parameters);

            if (parameters.Data.ContainsKey("id"))
            {
                CurrentOpponentId = Convert.ToInt32(parameters.Data["id"]);
            }
        }

        private void OnItemClick(Opponent opponent)
        {
            // The Id becomes text through string concatenation, so Id 7 becomes "7", which
            // OpponentViewModel parses back with int.Parse.
            var parameters = new MvxBundle();
            parameters.Data.Add("id", string.Empty + opponent.Id);
            ShowViewModel<OpponentViewModel>(parameters);
        }

        /// <summary>
        /// Awaits the confirmation dialog, and only a true result leads to any deletion.
        /// </summary>
        private async void OnItemLongClick(Opponent opponent)
        {
            var result = await UserDialogs.Instance.ConfirmAsync(new ConfirmConfig
                {
                    Title = DeleteText,
                    Message = ConfirmDeleteText
                });

            if (result)
            {
                // After the delete, the event is tracked, a toast confirms it and the list is
                // reloaded with CurrentOpponentId still marked. When the last opponent was
                // deleted, NoOpponents becomes true.
                _opponentsService.Delete(opponent);
                var nativeResolverService = Mvx.Resolve<INativeResolverService>();
                nativeResolverService.TrackEvent("DeleteOpponent", string.Empty);
                Session.Instance.ShowToast(_textService.GetLocalizedText("Deleted"), OpponentDeletedText);
                LoadData(CurrentOpponentId);
            }
        }

        public void AddOpponent()
        {
            var parameters = new MvxBundle();
            // "-1" is the sentinel that OpponentViewModel.LoadData treats as a new opponent.
            parameters.Data.Add("id", "-1");
            ShowViewModel<OpponentViewModel>(parameters);
        }

        /// <summary>
        /// Fills the title and every toast and dialog text once at construction, so later handlers
        /// only read these properties.
        /// </summary>
        private void LoadText()
        {
            Title = _textService.GetLocalizedText("Opponents");
            OpponentAddedText = _textService.GetLocalizedText("OpponentAdded");
            OpponentSavedText = _textService.GetLocalizedText("OpponentSaved");
            NoOpponentsText = _textService.GetLocalizedText("NoOpponents");
            DeleteText = _textService.GetLocalizedText("Delete");
            ConfirmDeleteText = _textService.GetLocalizedText("OpponentDeleteConfirm");
            OpponentDeletedText = _textService.GetLocalizedText("OpponentDeleted");
            AddText = _textService.GetLocalizedText("AddOpponent");
        }

        /// <summary>
        /// For example, with opponents of Id 3 and 8 and opponentId 8, only the second one gets
        /// IsSelected set to true. With opponentId 0 or -1, no item is marked unless its Id equals
        /// that value. The loop sets IsSelected but never clears it.
        /// </summary>
        public void LoadData(int opponentId)
        {
            Opponents = _opponentsService.GetOpponents();

            // Mark the item beeing selected.
            foreach (var item in Opponents)
            {
                if (item.Id.Equals(opponentId))
                {
                    item.IsSelected = true;
                }
            }

            NoOpponents = !Opponents.Any();
        }

        /// <summary>
        /// Returns without subscribing when no messenger was resolved. Both handlers run on the
        /// main thread and only show a toast; they do not reload the list.
        /// </summary>
        public void RegisterForMessages()
        {
            if (_messenger == null)
            {
                return;
            }
            _opponentAddedToken = _messenger.SubscribeOnMainThread<OpponentAddedMessage>(x => OnOpponentAddedMessage());
            _opponentSavedToken = _messenger.SubscribeOnMainThread<OpponentSavedMessage>(x => OnOpponentSavedMessage());
        }

        /// <summary>
        /// Expects RegisterForMessages to have run first, since it unsubscribes with the stored
        /// tokens and then disposes them.
        /// </summary>
        public void UnregisterForMessages()
        {
            if (_messenger == null)
            {
                return;
            }
            _messenger.Unsubscribe<OpponentAddedMessage>(_opponentAddedToken);
            _messenger.Unsubscribe<OpponentSavedMessage>(_opponentSavedToken);
            _opponentAddedToken.Dispose();
            _opponentSavedToken.Dispose();
        }

        /// <summary>
        /// On Android the toast appears after 500 ms; on other platforms it appears at once. Its
        /// title and message both come from localized text.
        /// </summary>
        private async void OnOpponentAddedMessage()
        {
            // Hack: wait until opponent list has been shown.
            if (Session.Instance.Platform == Core.Infrastructure.Platform.Android)
            {
                await Task.Delay(500);
            }

            Session.Instance.ShowToast(_textService.GetLocalizedText("Added"), OpponentAddedText);
        }

        /// <summary>
        /// Uses the same platform timing as the added handler, with the "Saved" title and
        /// OpponentSavedText.
        /// </summary>
        private async void OnOpponentSavedMessage()
        {
            // Hack: wait until opponent list has been shown.
            if (Session.Instance.Platform == Core.Infrastructure.Platform.Android)
            {
                await Task.Delay(500);
            }

            Session.Instance.ShowToast(_textService.GetLocalizedText("Saved"), OpponentSavedText);
        }
    }
}
