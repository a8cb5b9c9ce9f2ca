/*
 * Backs the match list screen: it holds two child list models, one for new and one for old
 * matches, and keeps both filtered to the same match type. The constructor builds the children,
 * resolves the messenger and text service and sets a default localized title. InitFromBundle then
 * reads an optional "type" value, which overrides the title and is pushed down to both children.
 * RegisterForMessages and UnregisterForMessages work as a pair around a stored subscription token.
 * While subscribed, each match status message is shown as a toast after a short delay on platforms
 * other than Android.
 */
using System;
using System.Threading.Tasks;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.ViewModels;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Messages;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.NativeResolver;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;

namespace VelmeRex.Core.ViewModels.Matches
{
    [RequestedPresentation(Section = Section.Main, PresentationType = PresentationType.Stack)]
    public class MatchesViewModel : BaseViewModel
    {
        private readonly IMvxMessenger _messenger;
        private readonly ITextService _textService;
        private MatchesNewViewModel _matchesNewViewModel;
        private MatchesOldViewModel _matchesOldViewModel;
        private MatchType _matchType;

        /// <summary>
        /// Kept so that UnregisterForMessages can remove and dispose the subscription made in
        /// RegisterForMessages; the MvvmCross messenger holds subscriptions weakly, so losing this
        /// token would also end delivery.
        /// </summary>
        MvxSubscriptionToken _matchActionToken;

        public MatchesViewModel()
        {
            MatchesNewViewModel = new MatchesNewViewModel();
            MatchesOldViewModel = new MatchesOldViewModel();

            _messenger = Mvx.Resolve<IMvxMessenger>();
            _textService = Mvx.Resolve<ITextService>();

            LoadText();
        }

        public MatchesNewViewModel MatchesNewViewModel
        {
            get { return _matchesNewViewModel; }
            private set
            {
                if (_matchesNewViewModel == value) return;
                _matchesNewViewModel = value;
                RaisePropertyChanged(() => MatchesNewViewModel);
            }
        }

        public MatchesOldViewModel MatchesOldViewModel
        {
            get { return _matchesOldViewModel; }
            private set
            {
                if (_matchesOldViewModel == value) return;
                _matchesOldViewModel = value;
                RaisePropertyChanged(() => MatchesOldViewModel);
            }
        }

        public MatchType MatchType
        {
            get { return _matchType; }
            set
            {
                if (_matchType == value) return;
                _matchType = value;
                RaisePropertyChanged(() => MatchType);
            }
        }

        private void LoadText()
        {
            Title = _textService.GetLocalizedText("Matches");
        }

        protected override void InitFromBundle(IMvxBundle parameters)
        {
            base.InitFromBundle(parameters);

            // Without a bundle or a "type" key, the title stays as LoadText set it and the
            // children keep their default match type. The value is parsed with Convert.ToInt32, so
            // a non-numeric string throws; for example "2" becomes (MatchType)2.
            if (parameters == null || !parameters.Data.ContainsKey("type")) return;
            var matchesType = Convert.ToInt32(parameters.Data["type"]);
            MatchType = (MatchType)matchesType;
            // An integer that matches none of these cases is still stored in MatchType and passed
            // to the children, but the title stays as set before.
            switch (MatchType)
            {
                case MatchType.Competition:
                    Title = _textService.GetLocalizedText("CompetitionMatches");
                    break;
                case MatchType.Cup:
                    Title = _textService.GetLocalizedText("CupMatches");
                    break;
                case MatchType.Friendly:
                    Title = _textService.GetLocalizedText("FriendlyMatches");
                    break;
            }
            MatchesNewViewModel.MatchType = MatchType;
            MatchesOldViewModel.MatchType = MatchType;
        }

        public void RegisterForMessages()
        {
            if (_messenger == null) return;

            _matchActionToken = _messenger.SubscribeOnMainThread<MatchStatusMessage>(OnMatchAction);
        }

        private async void OnMatchAction(MatchStatusMessage message)
        {
            if (Session.Instance.Platform == Platform.Android) return;

            // Waits 500 ms before showing the toast. The sender is expected to be a string of the
            // form "title|body": "Saved|Match stored" shows title "Saved" and body "Match stored".
            // A sender that is not a string, or has no '|', throws, and the catch drops the toast
            // without notice.
            await Task.Delay(500);
            try
            {
                var text = ((string) message.Sender).Split('|');
                Session.Instance.ShowToast(text[0], text[1]);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Expects RegisterForMessages to have run first, since it removes and disposes the token
        /// stored there.
        /// </summary>
        public void UnregisterForMessages()
        {
            if (_messenger == null) return;
            _messenger.Unsubscribe<MatchStatusMessage>(_matchActionToken);
            _matchActionToken.Dispose();
        }
    }
}
