/*
 * Hosts the team list fragment and the player detail fragment in one layout and shows toasts for
 * player update messages. OnCreate removes any fragments the manager restored, adds a fresh pair
 * and hands each its view model. On phones the row is made two screens wide: LoadPlayer slides it
 * left to reveal the detail, and Back first slides it back. The list fragment reaches this
 * activity through a weak reference that OnDestroy clears.
 */
using System;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Droid.Fragging;
using Cirrious.MvvmCross.Plugins.Messenger;
using global::Android.App;
using global::Android.Widget;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Messages;
using VelmeRex.Core.Models;
using VelmeRex.Core.ViewModels.Team;

namespace VelmeRex.Android.Views.Team
{
    [Activity]
    public class TeamView : MvxFragmentActivity
    {
        /// <summary>
        /// Screen width in pixels, measured once in OnCreate; it sizes the phone layout and is also
        /// the slide distance.
        /// </summary>
        private int _viewWidth;
        private TeamsMainFragment _teamMainFragment;
        private PlayerFragment _playerFragment;
        private IMvxMessenger _messenger;
        private MvxSubscriptionToken _playerToken;
        /// <summary>
        /// True while the detail is slid into view on a phone, so Back slides it out instead of
        /// closing the activity.
        /// </summary>
        private bool _hasBackState;

        public TeamView()
        {
        }

        /// <summary>
        /// OnCreate replaces both fields with newly created fragments.
        /// </summary>
        public TeamView(TeamsMainFragment teamMainFragment, PlayerFragment playerFragment)
        {
            _teamMainFragment = teamMainFragment;
            _playerFragment = playerFragment;
        }

        protected TeamViewModel TeamViewModel
        {
            get
            {
                return this.ViewModel as TeamViewModel;
            }
        }

        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            this.SetContentView(Resource.Layout.TeamView);

            _messenger = Mvx.Resolve<IMvxMessenger>();

            _playerToken = _messenger.SubscribeOnMainThread<PlayerUpdatedMessage>(OnPlayerAction);

            var metrics = new global::Android.Util.DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(metrics);
            _viewWidth = metrics.WidthPixels;
            
            if (!Session.Instance.IsTablet)
            {
                var frame = FindViewById<LinearLayout>(Resource.Id.teamLayout);
                // Twice the screen width places the list and the detail next to each other, with
                // only one half on screen at a time.
                frame.LayoutParameters = new LinearLayout.LayoutParams(_viewWidth * 2, LinearLayout.LayoutParams.MatchParent);
            }

            // After recreation the manager holds restored fragments; they are removed so that only
            // the pair created below is shown.
            var fragments = SupportFragmentManager.Fragments;
            if (fragments != null)
            {
                foreach (var fragment in fragments)
                {
                    var trans = SupportFragmentManager.BeginTransaction();
                    trans.Remove(fragment);
                    trans.CommitAllowingStateLoss();
                }
            }

            _teamMainFragment = new TeamsMainFragment();
            _playerFragment = new PlayerFragment();
            var transaction = SupportFragmentManager.BeginTransaction();
            transaction.Add(Resource.Id.teamLayout, _teamMainFragment, "fragmentTeamMain");
            transaction.Add(Resource.Id.teamLayout, _playerFragment, "fragmentPlayer");
            transaction.Commit();

            _teamMainFragment.ViewModel = TeamViewModel.TeamsMainViewModel;
            _teamMainFragment.TeamsView = new WeakReference<TeamView>(this);
            ((TeamsMainViewModel)_teamMainFragment.ViewModel).LoadData();

            _playerFragment.ViewModel = TeamViewModel.PlayerViewModel;
            // Taken from the list view model right after its LoadData call.
            _playerFragment.ShouldHideView = TeamViewModel.TeamsMainViewModel.NoPlayers;

            if (Session.Instance.IsTablet)
            {
                // Only tablets run the fragment's own load, which also picks a player for the
                // detail pane that is always visible.
                _teamMainFragment.LoadData(true);
            }
        }

        protected override void OnDestroy()
        {
            // The fragment's weak reference is cleared first, so the fragment stops calling back
            // into this activity while it is torn down.
            _teamMainFragment.TeamsView = null;
            _messenger.Unsubscribe<PlayerUpdatedMessage>(_playerToken);
            _playerToken.Dispose();
            base.OnDestroy();
        }

        private void OnPlayerAction(PlayerUpdatedMessage message)
        {
            if (!this.IsDestroyed && this.TeamViewModel != null)
            {
                try
                {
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

        public void LoadPlayer(Player player)
        {
            if (player == null)
            {
                // A null player, which comes from the add button, is passed on as id -1.
                _playerFragment.LoadPlayer(-1);
            }
            else
            {
                _playerFragment.LoadPlayer(player.Id);
            }

            _playerFragment.ResetScrollView();

            if (!Session.Instance.IsTablet)
            {
                this.AnimateDetails();
            }

            // Tracking
            TeamViewModel.PlayerViewModel.TrackView();
        }

        private void AnimateDetails(bool reverse = false)
        {
            var start = 0;
            // Forward moves the row from 0 to minus one width, e.g. 0 to -1080 on a 1080-pixel
            // screen, which brings the detail half on screen; reverse runs the same path
            // backwards.
            var end = -_viewWidth;

            if (reverse)
            {
                start = -_viewWidth;
                end = 0;
            }

            var trans = global::Android.Animation.ObjectAnimator.OfFloat(this.FindViewById<LinearLayout>(Resource.Id.teamLayout), "translationX", start, end);
            trans.Start();

            // Set even when reversing; OnBackPressed clears the flag after the call.
            _hasBackState = true;
        }

        public void HidePlayerFragment()
        {
            // Invisible hides the fragment's content but keeps its space in the layout.
            _playerFragment.View.Visibility = global::Android.Views.ViewStates.Invisible;
        }

        public override void OnBackPressed()
        {
            if (_hasBackState)
            {
                this.AnimateDetails(true);
                _hasBackState = false;
            }
            else
            {
                base.OnBackPressed();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Tracking
            TeamViewModel.TeamsMainViewModel.TrackView();
        }
    }
}
