/*
 * Hosts the play-match screen as a tab activity with three child views: input, tactics and notes.
 * Leaving goes through PlayMatchViewModel.HandleBackPressed, which reports whether leaving is
 * allowed. The toolbar back icon always asks it, but the back message published by a child asks it
 * only while the match timer runs. Because the activity handles rotation itself, it forwards
 * configuration changes to the input and tactics children, finding them by their tab tags. The
 * back-message subscription made in OnCreate is removed in OnDestroy.
 */
using Android.App;
using Android.OS;
using VelmeRex.Core.ViewModels.Base;
using VelmeRex.Core.ViewModels.Matches.PlayMatch;
using VelmeRex.Core.ViewModels.Matches.PlayMatch.Match;
using System;
using Cirrious.MvvmCross.Droid.Views;
using Android.Widget;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Util;
using VelmeRex.Android.Utils;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.ViewModels;
using VelmeRex.Android.Messages;
using Android.Support.V7.Widget;
using VelmeRex.Core.Infrastructure;
using Cirrious.CrossCore.Droid.Views;
using AndroidHUD;
using VelmeRex.Core.Services.NativeResolver;
using Android.Views;
using Cirrious.MvvmCross.Plugins.PictureChooser;

namespace VelmeRex.Android.Views.Matches.PlayMatch
{
    [global::Android.App.Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class PlayMatchView : MvxTabActivity, View.IOnClickListener
    {

        private IMvxMessenger _messenger;
        private MvxSubscriptionToken _backToken;


        protected new PlayMatchViewModel PlayMatchViewModel
        {
            get { return base.ViewModel as PlayMatchViewModel; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Keeps the display on while this window is visible.
            Window.AddFlags(WindowManagerFlags.KeepScreenOn);

            // The tablet flag comes from the shared Session; in the shown code, MainView.OnCreate
            // sets it.
            if (!Session.Instance.IsTablet)
            {
                this.RequestedOrientation = ScreenOrientation.Portrait;
            }

            this.SetContentView(Resource.Layout.PlayMatchView);

            var appBar = FindViewById<global::Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            appBar.Title = PlayMatchViewModel.Title;
            var navigationIcon = Resources.GetDrawable(Resource.Drawable.icon_back);
            navigationIcon.SetColorFilter(global::Android.Graphics.Color.White, PorterDuff.Mode.SrcAtop);
            appBar.NavigationIcon = navigationIcon;
            appBar.SetNavigationOnClickListener(this);

            _messenger = Mvx.Resolve<IMvxMessenger>();
            // The token is kept in a field because MvvmCross messenger subscriptions are weak by
            // default and end once their token is collected. The token is also needed to
            // unsubscribe.
            _backToken = _messenger.SubscribeOnMainThread<AndroidBackClickedMessage>(HandleBackPressed);

            // The tags child1 and child2 are the keys OnConfigurationChanged uses to look up these
            // tab activities, so the two places must stay in step.
            AddTab("child1", PlayMatchViewModel.PlayMatchInputViewModel.Title, PlayMatchViewModel.PlayMatchInputViewModel, 0);
            AddTab("child2", PlayMatchViewModel.PlayMatchTacticsViewModel.Title, PlayMatchViewModel.PlayMatchTacticsViewModel, 1);
            AddTab("child3", PlayMatchViewModel.PlayMatchNotesViewModel.Title, PlayMatchViewModel.PlayMatchNotesViewModel, 2);
        }

        private void AddTab(string tag, string title, IMvxViewModel viewModel, int index)
        {
            var tabSpec = TabHost.NewTabSpec(tag);
            tabSpec.SetIndicator(title);
            tabSpec.SetContent(this.CreateIntentFor(viewModel));
            TabHost.AddTab(tabSpec);

            // The same phone-only indicator styling as in MainView, with the same requirement that
            // the index equals the tab's position.
            if (!Session.Instance.IsTablet)
            {
                LinearLayout ly = (LinearLayout)TabHost.TabWidget.GetChildAt(index);
                ly.SetPadding(0, 0, 0, 0);

                TextView txtView = (TextView)ly.GetChildAt(1);
                txtView.SetTextSize(ComplexUnitType.Sp, 10f);
            }
        }

        public async void HandleBackPressed(AndroidBackClickedMessage message)
        {
            // With the timer stopped, the user leaves at once. Otherwise leaving waits for the
            // view model's answer, and a confirmed leave is tracked as a CancelMatch event.
            if (this.PlayMatchViewModel.PlayMatchInputViewModel.TimerIsRunning)
            {
                var mayLeave = await this.PlayMatchViewModel.HandleBackPressed();
                if (mayLeave)
                {
                    Mvx.Resolve<INativeResolverService>().TrackEvent("CancelMatch", String.Empty);
                    // Calls the inherited OnBackPressed, which this class does not override, so no
                    // new back message is published.
                    OnBackPressed();
                }
            }
            else
            {
                OnBackPressed();
            }
        }

       

        public override void OnConfigurationChanged(global::Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);

            // A tab that has not been opened yet has no activity, so GetActivity yields null and
            // that child is skipped. A different activity type under the tag would make the cast
            // throw.
            var playMatchInputView = (PlayMatchInputView)LocalActivityManager.GetActivity("child1");
            if (playMatchInputView != null)
            {
                playMatchInputView.HandleConfigurationChanged();
            }

            var playMatchTacticsView = (PlayMatchTacticsView)LocalActivityManager.GetActivity("child2");
            if (playMatchTacticsView != null)
            {
                playMatchTacticsView.HandleConfigurationChanged();
            }
        }

        public async void OnClick(View v)
        {
            // Unlike the message path, this asks the view model even when the timer is stopped.
            var mayLeave = await this.PlayMatchViewModel.HandleBackPressed();
            if (mayLeave)
            {
                OnBackPressed();
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Unsubscribes with the token saved in OnCreate and then drops the reference.
            _messenger.Unsubscribe<AndroidBackClickedMessage>(_backToken);
            _backToken = null;
        }
    }
}
