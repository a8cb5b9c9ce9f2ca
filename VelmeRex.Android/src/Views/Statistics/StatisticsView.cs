/*
 * Activity that shows one StatisticsWidgetFragment for each widget view model in
 * StatisticsViewModel.Widgets. On create it removes fragments that survived from an earlier
 * instance, turns three containers horizontal on tablets, and adds the new fragments in one
 * transaction while keeping only weak references to them. On every resume, including the first, it
 * waits half a second, loads each widget's data in turn, and tells each fragment that is still
 * alive to render. Errors during this reload are swallowed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Cirrious.MvvmCross.Droid.Fragging;
using VelmeRex.Core.ViewModels.Base;
using VelmeRex.Core.ViewModels.Statistics;
using Android.OS;
using Android.Support.V4.App;
using VelmeRex.Android.Views.Fragments.Statistics;
using Cirrious.MvvmCross.ViewModels;
using VelmeRex.Core.Infrastructure;
using Android.Widget;

namespace VelmeRex.Android.Views.Statistics
{
    [Activity]
    public class StatisticsView : MvxFragmentActivity
    {
        public StatisticsView()
        {
        }

        protected StatisticsViewModel StatisticsViewModel => ViewModel as StatisticsViewModel;

        /// <summary>
        /// Weak references leave ownership with the fragment manager; a fragment that has already
        /// been collected is simply skipped when rendering.
        /// </summary>
        private List<WeakReference<StatisticsWidgetFragment>> _widgets;
        /// <summary>
        /// Set by AddWidgets, which OnCreate always calls, so the reload in OnResume runs on every
        /// resume.
        /// </summary>
        private bool _widgetsLoaded;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.StatisticsView);

            //Remove all previous widgets
            var oldFragments = SupportFragmentManager.Fragments;
            // Fragments restored by the framework when the activity is recreated would otherwise
            // sit beside the new ones added below. CommitAllowingStateLoss lets each removal go
            // ahead even after the activity's state has been saved.
            if (oldFragments != null)
            {
                foreach (var oldFragment in oldFragments)
                {
                    var oldFragTrans = SupportFragmentManager.BeginTransaction();
                    oldFragTrans.Remove(oldFragment);
                    oldFragTrans.CommitAllowingStateLoss();
                }
            }

            //3 containers - on tablets each holds two widgets side by side
            if (Session.Instance.IsTablet)
            {
                FindViewById<LinearLayout>(Resource.Id.statisticsWidget_top).Orientation = Orientation.Horizontal;
                FindViewById<LinearLayout>(Resource.Id.statisticsWidget_second).Orientation = Orientation.Horizontal;
                FindViewById<LinearLayout>(Resource.Id.statisticsWidget_bottom).Orientation = Orientation.Horizontal;
            }

            AddWidgets();
        }

        private void AddWidgets()
        {
            _widgets = new List<WeakReference<StatisticsWidgetFragment>>();
            var count = 0;
            var transaction = SupportFragmentManager.BeginTransaction();
            foreach (var item in StatisticsViewModel.Widgets)
            {
                var fragment = new StatisticsWidgetFragment { ViewModel = item };
                _widgets.Add(new WeakReference<StatisticsWidgetFragment>(fragment));

                // On phones every fragment goes into the top container, which stays vertical. All
                // fragments share one tag, so the tag cannot tell them apart.
                if (Session.Instance.IsTablet == false)
                    transaction.Add(Resource.Id.statisticsWidget_top, fragment, "statisticsFragment");
                else
                    switch ((int)Math.Floor((double)count/2))
                    {
                        case 0:
                            transaction.Add(Resource.Id.statisticsWidget_top, fragment, "statisticsFragment");
                            break;
                        case 1:
                            transaction.Add(Resource.Id.statisticsWidget_second, fragment, "statisticsFragment");
                            break;
                        case 2:
                            transaction.Add(Resource.Id.statisticsWidget_bottom, fragment, "statisticsFragment");
                            break;
                    }
                count++;
            }

            // Commit is scheduled rather than run at once, so the fragments attach after this
            // method returns.
            transaction.Commit();

            _widgetsLoaded = true;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            if (_widgets == null) return;
        }

        private async Task LoadWidgets()
        {
            // Widgets load one after another, each awaited before the next begins; the first
            // exception ends the loop and is caught in OnResume.
            foreach (var widget in StatisticsViewModel.Widgets)
                await ((IWidgetViewModel)widget).LoadData();

            // The loaded plots are handed to the widget fragments that are still alive.
            StatisticsWidgetFragment fragment;
            foreach (var reference in _widgets)
                if (reference.TryGetTarget(out fragment))
                    fragment.Render();
        }

        protected async override void OnResume()
        {
            base.OnResume();

            StatisticsViewModel.TrackView();

            //If there are widgets to change
            //wait
            //then change
            if (_widgetsLoaded)
            {
                // Because OnResume is async void, the activity carries on with its lifecycle
                // during this delay, and the reload starts afterwards.
                await Task.Delay(500);

                // Any failure while loading or rendering is swallowed, and widgets that were not
                // reached keep what they showed before.
                try
                {
                    //Reload widgets
                    await LoadWidgets();
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
