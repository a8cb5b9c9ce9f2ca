/*
 * Shows a dashboard of four widget fragments, each bound by index to an entry of the view model's
 * Widgets list and placed in the left, right or footer container. OnCreate removes fragments the
 * system restored before adding new ones, so a recreated activity does not show duplicates.
 * OnStart and OnResume load each widget's data in turn, refresh the fragments of the matching type
 * and scroll back to the top. The _widgetsLoaded flag holds these refreshes back until AddWidgets
 * has run.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Droid.Views;
using VelmeRex.Android.Views.Fragments.Widgets;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.ViewModels;
using VelmeRex.Core.ViewModels.Base;
using VelmeRex.Core.ViewModels.Dashboard.Widgets;
using VelmeRex.Core;
using Cirrious.MvvmCross.ViewModels;
using Android.App;
using Android.Content.PM;
using Android.Content;
using Android.OS;
using Cirrious.MvvmCross.Droid.Fragging;
using Android.Support.V4.App;

namespace VelmeRex.Android.Views
{
    [Activity]
    public class DashboardView : MvxFragmentActivity
    {
        /// <summary>
        /// AddWidgets sets this flag to true; LoadWidgets and OnResume check it.
        /// </summary>
        private bool _widgetsLoaded = false;
        /// <summary>
        /// This is null when the view model is not a DashboardViewModel, and every later access
        /// would then throw.
        /// </summary>
        protected DashboardViewModel DashboardViewModel
        {
            get { return ViewModel as DashboardViewModel; }
        }

        public DashboardView()
        {
           

        }

        protected override void OnCreate(Bundle bundle)
        {
            //RemoveAllFragments proved to be inadequate
            base.OnCreate(bundle);

			if (!Session.Instance.IsTablet)
                RequestedOrientation = ScreenOrientation.Portrait;
			
            SetContentView(Resource.Layout.DashboardView);

            // After a recreation the fragment manager re-adds the earlier fragments. Each one is
            // removed in its own transaction, and state loss is allowed. The list can be null when
            // no fragments were ever added.
            var fragments = this.SupportFragmentManager.Fragments;
            if (fragments != null)
            {
                foreach (var frag in fragments)
                {
                    var tx = SupportFragmentManager.BeginTransaction();
                    tx.Remove(frag);
                    tx.CommitAllowingStateLoss();
                }
            }


            AddWidgets();
        }

        protected override void OnStart()
        {  
            base.OnStart();
            LoadWidgets();
        }

        private void AddWidgets()
        {
			// On tablets the two left widgets sit side by side; on phones they are stacked.
			if (Session.Instance.IsTablet)
			{
				FindViewById<LinearLayout>(Resource.Id.DashboardLeft).Orientation = Orientation.Horizontal;
			}
            else
			{
				FindViewById<LinearLayout>(Resource.Id.DashboardLeft).Orientation = Orientation.Vertical;
			}

            var matchFrag = new NextMatchWidgetFragment();
            // Widgets are matched by position: 0 is the next match, 1 the previous match, 2
            // feedback and 3 top scorers. The list needs at least four entries in this order.
            matchFrag.ViewModel = DashboardViewModel.Widgets[0];

            var previousMatchFrag = new PreviousMatchWidgetFragment();
            previousMatchFrag.ViewModel = DashboardViewModel.Widgets[1];

            var fbFrag = new FeedbackWidgetFragment();
            fbFrag.ViewModel = DashboardViewModel.Widgets[2];

            var topScorerFrag = new TopScorersWidgetFragment();
            topScorerFrag.ViewModel = DashboardViewModel.Widgets[3];


            global::Android.Support.V4.App.FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
			// Both fragments go into DashboardLeft in this order, so the next match comes first.
			transaction.Add(Resource.Id.DashboardLeft, matchFrag, "nextMatchFrag");
			transaction.Add(Resource.Id.DashboardLeft, previousMatchFrag, "previousMatchFrag");
			transaction.Add(Resource.Id.DashboardRight, fbFrag, "feedbackFrag");
			transaction.Add(Resource.Id.DashboardFooter, topScorerFrag, "topscorerFrag");

            // Commit only schedules the transaction, so the fragments may not be attached yet when
            // OnStart calls LoadWidgets.
            transaction.Commit();

            // The flag is set once the transaction is scheduled, not once the fragments are
            // attached.
            _widgetsLoaded = true;
        }
        private async void LoadWidgets()
        {

            // Widgets are loaded one after another. After each load, the fragment of the matching
            // type is refreshed, so earlier lists update before later widgets finish loading.
            foreach (var widget in DashboardViewModel.Widgets)
            {
                await ((IWidgetViewModel)widget).LoadData();

                if (_widgetsLoaded)
                {
                    try
                    {
                        var fragments = this.SupportFragmentManager.Fragments;

                        // With no fragments the method returns, so the remaining widgets are not
                        // loaded in this pass.
                        if (fragments == null || fragments.Count == 0)
                            return;

                        foreach (var frag in fragments)
                        {
                            // Both types must match exactly. The feedback widget has no branch, so
                            // its data is loaded but its fragment is not refreshed here.
                            if (frag.GetType() == typeof(NextMatchWidgetFragment) && widget.GetType() == typeof(NextMatchWidgetViewModel))
                            {
                                var nextMatchFrag = (NextMatchWidgetFragment)frag;
                                nextMatchFrag.ReloadList((NextMatchWidgetViewModel)widget);
                            }

                            else if (frag.GetType() == typeof(PreviousMatchWidgetFragment) && widget.GetType() == typeof(PreviousMatchWidgetViewModel))
                            {
                                var prevMatchFrag = (PreviousMatchWidgetFragment)frag;
                                prevMatchFrag.ReloadList((PreviousMatchWidgetViewModel)widget);
                            }

                          
                            else if (frag.GetType() == typeof(TopScorersWidgetFragment) && widget.GetType() == typeof(TopScorersWidgetViewModel))
                            {   
                                var topScorerFrag = (TopScorersWidgetFragment)frag;
                                topScorerFrag.ReloadList((TopScorersWidgetViewModel)widget);
                            }
                        }
						// The scroll position is reset after every widget. Any exception in this
						// block, including a missing scroll view, is swallowed.
						FindViewById<ScrollView>(Resource.Id.scrollView1).ScrollY = 0;

                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// AddWidgets already set the flag in OnCreate, so the first resume also reloads, 500 ms
        /// after OnStart began its own load.
        /// </summary>
        protected async override void OnResume()
        {
            base.OnResume();


            DashboardViewModel.TrackView();

            if (_widgetsLoaded)
            {
                await Task.Delay(500);
                // LoadWidgets is not awaited, so the 300 ms delay runs while loading is still
                // going on. The scroll reset then happens whether or not loading has finished.
                LoadWidgets();
                await Task.Delay(300);
                FindViewById<ScrollView>(Resource.Id.scrollView1).ScrollY = 0;
            }

        }
    }


}
