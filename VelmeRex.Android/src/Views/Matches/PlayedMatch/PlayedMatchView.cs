/*
 * Tab activity for a played match. It shows a toolbar with the view model's title and a white back
 * arrow that acts like the system back button. It then adds three tabs, each hosting an intent
 * built for one child view model of PlayedMatchViewModel: summary, events and notes. Phones are
 * locked to portrait and get compact tab styling; tablets keep the default orientation and tab
 * look.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Droid.Views;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.ViewModels.Base;
using VelmeRex.Core.ViewModels.Matches.PlayedMatch;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace VelmeRex.Android.Views.Matches.PlayedMatch
{
    [Activity]
    public class PlayedMatchView : MvxTabActivity
    {
        public PlayedMatchView()
        { }

        protected PlayedMatchViewModel PlayedMatchViewModel => ViewModel as PlayedMatchViewModel;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            if (!Session.Instance.IsTablet)
                RequestedOrientation = ScreenOrientation.Portrait;
            
            SetContentView(Resource.Layout.PlayedMatchView);

            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);

            toolbar.Title = ((BaseViewModel)ViewModel).Title;

            //Set the back icon, tinted white
            var drawable = Resources.GetDrawable(Resource.Drawable.back);
            // SrcAtop keeps the drawable's shape and alpha but replaces its colour with white.
            drawable.SetColorFilter(Color.White, PorterDuff.Mode.SrcAtop);
            toolbar.NavigationIcon = drawable;

            //Set toolbar back button click event - use back pressed as single activity approach uses 'child viewmodels' and will
            //display prior screen
            toolbar.NavigationClick += (sender, args) => { OnBackPressed(); };

            // The indexes 0, 1 and 2 must follow the order of these calls, because AddTab looks up
            // each tab's view by its child position in the TabWidget.
            AddTab("child1", PlayedMatchViewModel.PlayedMatchSummaryViewModel.Title, PlayedMatchViewModel.PlayedMatchSummaryViewModel, 0);
            AddTab("child2", PlayedMatchViewModel.PlayedMatchEventsViewModel.Title, PlayedMatchViewModel.PlayedMatchEventsViewModel, 1);
            AddTab("child3", PlayedMatchViewModel.PlayedMatchNotesViewModel.Title, PlayedMatchViewModel.PlayedMatchNotesViewModel, 2);
        }

        /// <summary>
        /// Add a new tab
        /// </summary>
        private void AddTab(string tag, string title, Cirrious.MvvmCross.ViewModels.IMvxViewModel viewModel, int index)
        {
            var tab = TabHost.NewTabSpec(tag);

            tab.SetIndicator(title);
            // The child view model instance is turned into an intent, so each tab hosts its own
            // activity showing that exact view model.
            tab.SetContent(this.CreateIntentFor(viewModel));

            TabHost.AddTab(tab);

            //Stylise the tabs for mobile
            if (!Session.Instance.IsTablet)
            {
                // The casts assume each tab indicator is a LinearLayout whose second child is the
                // title TextView; any other indicator layout makes them throw.
                var tabView = (LinearLayout)TabHost.TabWidget.GetChildAt(index);
                tabView.SetPadding(0, 0, 0, 0);

                var tabTextView = (TextView)tabView.GetChildAt(1);
                tabTextView.SetTextSize(global::Android.Util.ComplexUnitType.Dip, 10);
            }
        }
    }

}
