/*
 * Shows the team's players in a bound list with a floating add button. The chosen player, or null
 * from the add button, is passed to the host TeamView through a weak reference. LoadData reloads
 * the view model on a worker thread and, on tablets, chooses which player the detail pane shows by
 * comparing the list size before and after the reload. Each PlayerUpdatedMessage starts such a
 * reload, and OnDestroy drops the subscription.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Cirrious.CrossCore;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.Views;
using Cirrious.MvvmCross.Droid.Fragging.Fragments;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.ViewModels;
using global::Android.OS;
using global::Android.Runtime;
using global::Android.Views;
using global::Android.Widget;
using com.refractored.fab;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Messages;
using VelmeRex.Core.Models;
using VelmeRex.Core.ViewModels.Team;

namespace VelmeRex.Android.Views.Team
{
    [Register("velmerex.android.views.fragments.teams.TeamsMainFragment")]
    public class TeamsMainFragment : MvxFragment
    {
        private MvxSubscriptionToken _playerUpdatedToken;
        /// <summary>
        /// True until the first LoadData finishes; that first load on a tablet shows the first
        /// player when there are any players.
        /// </summary>
        private bool _initial = true;
        private IMvxMessenger _mvxMessenger;

        public TeamsMainFragment()
        {
        }

        /// <summary>
        /// Weak so the fragment does not keep the activity alive; TeamView sets it after creating
        /// the fragment and clears it in OnDestroy.
        /// </summary>
        public WeakReference<TeamView> TeamsView { get; set; }

        public MvxCommand<Player> ItemClickCommand { get; set; }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _mvxMessenger = Mvx.Resolve<IMvxMessenger>();
            _playerUpdatedToken = _mvxMessenger.SubscribeOnMainThread<PlayerUpdatedMessage>(x => HandlePlayerUpdated());

            base.OnCreateView(inflater, container, savedInstanceState);
            var view = this.BindingInflate(Resource.Layout.TeamMainView, null);

            this.ItemClickCommand = new MvxCommand<Player>(this.LoadPlayer);
            view.FindViewById<MvxListView>(Resource.Id.teamsItemsTeam).ItemClick = this.ItemClickCommand;

            view.FindViewById<FloatingActionButton>(Resource.Id.myfab).Click += delegate { LoadPlayer(null); };

            var listView = view.FindViewById<MvxListView>(Resource.Id.teamsItemsTeam);
            var fab = view.FindViewById<FloatingActionButton>(Resource.Id.myfab);
            // Ties the button to the list so it can react to the list's scrolling.
            fab.AttachToListView(listView);

            var metrics = new global::Android.Util.DisplayMetrics();
            this.Activity.WindowManager.DefaultDisplay.GetMetrics(metrics);
            var width = metrics.WidthPixels;
            if (Session.Instance.IsTablet)
            {
                view.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, (float)0.65);
            }
            else
            {
                view.LayoutParameters = new LinearLayout.LayoutParams(width, LinearLayout.LayoutParams.MatchParent);
            }

            return view;
        }

        public async Task LoadData(bool firstLoad)
        {
            bool hasNewItems = false, hasRemovedItems = false;
            var count = 0;
            if (!firstLoad)
            {
                // Only later loads compare sizes; a first load has no earlier list to compare
                // with.
                count = ((TeamsMainViewModel)this.ViewModel).Players.Count;
            }

            // The view model's LoadData runs on a thread-pool thread; the code after the await
            // resumes on the caller's synchronization context.
            await Task.Run(() => ((TeamsMainViewModel)this.ViewModel).LoadData());

            if (!firstLoad)
            {
                var countAfter = ((TeamsMainViewModel)this.ViewModel).Players.Count;
                // Only the counts are compared: 5 players before and 6 after gives hasNewItems, 5
                // and 4 gives hasRemovedItems, and equal counts, even with different players, give
                // neither.
                hasNewItems = countAfter - count > 0;
                hasRemovedItems = countAfter - count < 0;
            }

            if (Session.Instance.IsTablet)
            {
                TeamView teamView = null;
                if (!((TeamsMainViewModel)this.ViewModel).NoPlayers)
                {
                    if (_initial)
                    {
                        this.LoadPlayer(((TeamsMainViewModel)this.ViewModel).Players.First());
                    }
                    else
                    {
                        if (hasNewItems)
                        {
                            LoadPlayer(((TeamsMainViewModel)this.ViewModel).Players.First());
                        }
                        else if (hasRemovedItems)
                        {
                            // After a removal, the view model chooses the index of the player to
                            // show next.
                            LoadPlayer(((TeamsMainViewModel)this.ViewModel).Players[((TeamsMainViewModel)this.ViewModel).GetNewPlayerIndex()]);
                        }
                    }
                }
                else
                {
                    // With no players, the detail pane is hidden instead of loaded.
                    TeamsView?.TryGetTarget(out teamView);

                    if (teamView != null)
                    {
                        teamView.HidePlayerFragment();
                    }
                }
            }

            _initial = false;
        }

        private void LoadPlayer(Player player)
        {
            TeamView teamView = null;
            // Does nothing if the host activity has already been collected or has cleared the reference.
            TeamsView?.TryGetTarget(out teamView);
            if (teamView != null)
            {
                teamView.LoadPlayer(player);
            }
        }

        private void HandlePlayerUpdated()
        {
            // The task is not awaited, so the handler returns at the first await inside LoadData.
            LoadData(false);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            // Nothing was subscribed if the view was never created.
            _mvxMessenger?.Unsubscribe<PlayerUpdatedMessage>(_playerUpdatedToken);
            _playerUpdatedToken?.Dispose();
            _playerUpdatedToken = null;
        }
    }
}
