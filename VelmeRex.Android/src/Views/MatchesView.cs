/*
 * Hosts two tabs, one for the new-matches and one for the old-matches child view model, under a
 * toolbar whose close icon acts as Back. On creation it locks phones to portrait and fills the
 * tabs from intents that MvvmCross builds for each child view model. On the first start it
 * registers the view model for messages and subscribes to match status messages on the main
 * thread, showing each one as a toast. OnDestroy undoes both.
 */
using System;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.Plugins.Messenger;
using global::Android.App;
using global::Android.Graphics;
using global::Android.OS;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Messages;
using VelmeRex.Core.ViewModels.Matches;

namespace VelmeRex.Android.Views
{
    [Activity]
    public class MatchesView : MvxTabActivity
    {
        private MvxSubscriptionToken _matchActionToken;
        private IMvxMessenger _messenger;

        public MatchesView()
        {
        }

        protected MatchesViewModel MatchesViewModel
        {
            get
            {
                return this.ViewModel as MatchesViewModel;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            if (!Session.Instance.IsTablet)
            {
                // Only phones are locked to portrait; tablets keep whatever orientation the system
                // chooses.
                RequestedOrientation = global::Android.Content.PM.ScreenOrientation.Portrait;
            }

            this.SetContentView(Resource.Layout.MatchesView);

            _messenger = Mvx.Resolve<IMvxMessenger>();

            var toolbar = this.FindViewById<global::Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            toolbar.Title = this.MatchesViewModel.Title;

            // Set Close Button
            var buttonIcon = this.Resources.GetDrawable(Resource.Drawable.ic_clear);
            // SrcAtop tints the drawable's opaque pixels white and leaves its transparent pixels
            // untouched.
            buttonIcon.SetColorFilter(Color.White, PorterDuff.Mode.SrcAtop);
            toolbar.NavigationIcon = buttonIcon;
            // A tap on the close icon acts as Back.
            toolbar.NavigationClick += delegate { 
                OnBackPressed();
            };

            // Tab order follows the AddTab calls, so the new-matches tab comes first and is the
            // one shown initially.
            var spec = TabHost.NewTabSpec("child1");
            spec.SetIndicator(this.MatchesViewModel.MatchesNewViewModel.Title);
            spec.SetContent(this.CreateIntentFor(this.MatchesViewModel.MatchesNewViewModel));
            this.TabHost.AddTab(spec);

            spec = TabHost.NewTabSpec("child2");
            spec.SetIndicator(this.MatchesViewModel.MatchesOldViewModel.Title);
            spec.SetContent(this.CreateIntentFor(this.MatchesViewModel.MatchesOldViewModel));
            this.TabHost.AddTab(spec);
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Subscribes once, on the first start: OnStart runs again after every stop, and
            // OnDestroy releases the subscriptions.
            if (_matchActionToken == null)
            {
                this.MatchesViewModel.RegisterForMessages();
                _matchActionToken = _messenger.SubscribeOnMainThread<MatchStatusMessage>(OnMatchAction);
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Pairs with RegisterForMessages in OnStart and drops the main-thread subscription, so
            // no toast is raised for a destroyed activity.
            this.MatchesViewModel.UnregisterForMessages();
            _messenger.Unsubscribe<MatchStatusMessage>(_matchActionToken);
            _matchActionToken.Dispose();
        }

        private void OnMatchAction(MatchStatusMessage message)
        {
            if (!this.IsDestroyed && this.MatchesViewModel != null)
            {
                try
                {
                    // The sender is read as a string split on the bar: a sender of "A|B" calls
                    // ShowToast with "A" and "B". A sender that is not a string, or a string with
                    // no bar, throws and is swallowed below.
                    var data = ((string)message.Sender).Split('|');
                    Session.Instance.ShowToast(data[0], data[1]);
                }
                catch (Exception)
                {
                    // Unable to set sender. Prevent app from crashing.
                    return;
                }
            }
        }
    }
}
