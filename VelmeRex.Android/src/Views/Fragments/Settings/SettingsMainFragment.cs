/*
 * Settings menu fragment with three rows. Tapping performance, alerts or upgrade asks the owning
 * SettingsView to load section 0, 1 or 2. The activity hands it a weak reference to itself, and
 * LoadSection forwards through that reference only while the target is still alive. On tablets the
 * tapped row is highlighted and the fragment takes a weighted share of the width. On phones it is
 * exactly one screen wide, matching half of the double-width parent that SettingsView sets up
 * there. The upgrade row is hidden outside test versions.
 */
using System;
using Android.OS;
using Android.App;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Net;
using Android.Content.PM;
using Cirrious.MvvmCross.Droid.Fragging.Fragments;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core;
using VelmeRex.Android.Utils;
using Android.Graphics;
using Android.Graphics.Drawables;
using VelmeRex.Android.Views.Settings;

namespace VelmeRex.Android.Views.Fragments.Settings
{
    public class SettingsMainFragment : MvxFragment
    {
        public SettingsMainFragment ()
        {

        }

        /// <summary>
        /// Held weakly so the fragment doesn't keep the activity alive. SettingsView sets it after
        /// creating the fragment and sets it to null in its OnDestroy.
        /// </summary>
        public WeakReference<SettingsView> SettingsView {get;set;}

        public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView (inflater, container, savedInstanceState);
            View view = this.BindingInflate(Resource.Layout.settings_main, null);

            // Only show upgrade button on test version
            if (!Core.Infrastructure.Configuration.IsTestVersion) {
                view.FindViewById<LinearLayout> (Resource.Id.SettingsUpgradeLayout).Visibility = ViewStates.Gone;
            }

            if (Session.Instance.IsTablet)
            {
                // Initial tablet state: the whole list is shaded until a row is tapped, which
                // moves the shade onto that row.
                Drawable d = new ColorDrawable(Resources.GetColor(Resource.Color.lightShade));
                view.FindViewById<LinearLayout>(Resource.Id.SettingsLayout).Background = d;
            }

            // Performance
            view.FindViewById<LinearLayout> (Resource.Id.SettingsPerformanceLayout).Click += (object sender, EventArgs args) => {
                // Exactly one row keeps the shade: the tapped row gets it, and the list's shade and
                // the other two rows are cleared.
                if (Session.Instance.IsTablet)
                {
                    view.FindViewById<LinearLayout>(Resource.Id.SettingsLayout).Background = null;
                    Drawable d = new ColorDrawable (Resources.GetColor (Resource.Color.lightShade));
                    view.FindViewById<LinearLayout> (Resource.Id.SettingsPerformanceLayout).Background = d;
                    view.FindViewById<LinearLayout> (Resource.Id.SettingsAlertsLayout).Background = null;
                    view.FindViewById<LinearLayout> (Resource.Id.SettingsUpgradeLayout).Background = null;
                }
                // Index 0 stands for this performance row. The alerts and upgrade rows use 1 and
                // 2.
                LoadSection(0);
            };

            // Alerts
            view.FindViewById<LinearLayout> (Resource.Id.SettingsAlertsLayout).Click += (object sender, EventArgs args) => {
                if (Session.Instance.IsTablet)
                {
                    view.FindViewById<LinearLayout>(Resource.Id.SettingsLayout).Background = null;
                    view.FindViewById<LinearLayout>(Resource.Id.SettingsPerformanceLayout).Background = null;
                    Drawable d = new ColorDrawable(Resources.GetColor(Resource.Color.lightShade));
                    view.FindViewById<LinearLayout>(Resource.Id.SettingsAlertsLayout).Background = d;
                    view.FindViewById<LinearLayout>(Resource.Id.SettingsUpgradeLayout).Background = null;
                }
                LoadSection(1);
            };

            // Upgrade
            view.FindViewById<LinearLayout> (Resource.Id.SettingsUpgradeLayout).Click += (object sender, EventArgs args) => {
                if (Session.Instance.IsTablet)
                {
                    view.FindViewById<LinearLayout>(Resource.Id.SettingsLayout).Background = null;
                    view.FindViewById<LinearLayout>(Resource.Id.SettingsPerformanceLayout).Background = null;
                    view.FindViewById<LinearLayout>(Resource.Id.SettingsAlertsLayout).Background = null;
                    Drawable d = new ColorDrawable(Resources.GetColor(Resource.Color.lightShade));
                    view.FindViewById<LinearLayout>(Resource.Id.SettingsUpgradeLayout).Background = d;
                }
                LoadSection(2);
            };

            // Determine size of listing
            DisplayMetrics metrics = new DisplayMetrics();
            // Full screen width in pixels, used for the phone layout below.
            Activity.WindowManager.DefaultDisplay.GetMetrics (metrics);
            var screenWidth = metrics.WidthPixels;

            // Set visual parent width
            LinearLayout.LayoutParams nLayoutParams = null;
            if (Session.Instance.IsTablet) {
                // The 0.65 weight only takes effect inside a horizontal LinearLayout parent. There
                // it sets this list's share of the width relative to its siblings' weights.
                nLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 0.65f);

            } else {
                // On phones the list is exactly one screen wide. In SettingsView's double-width
                // parent, this leaves the second screen width for the details.
                nLayoutParams = new LinearLayout.LayoutParams(screenWidth, ViewGroup.LayoutParams.MatchParent);
            }
            view.LayoutParameters = nLayoutParams;

            return view;

        }
        private void LoadSection(int section)
        {
            SettingsView settingsView;
            // If the activity has been collected, the out value is null and the tap is ignored.
            SettingsView.TryGetTarget (out settingsView);
            if (settingsView != null) {
                settingsView.LoadSection (section);
            }
        }
    }
}
