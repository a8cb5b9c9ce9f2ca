/*
 * Hosts the line-up widget for match preparation: it builds the fragment around the screen's view
 * model, sizes it from the display, and adds it in place of any restored fragment. Orientation and
 * screen size changes are handled here instead of recreating the activity, so the widget is
 * resized and redrawn in place.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Binding;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using VelmeRex.Android.Utils;
using VelmeRex.Android.Views.Base;
using VelmeRex.Android.Views.Fragments.Widgets;
using VelmeRex.Core.ViewModels.Matches.PlayMatch;

namespace VelmeRex.Android.Views.Matches.PlayMatch
{
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class MatchPreparationView : MvxActionBarActivity
    {
        /// <summary>
        /// A weak reference does not keep the fragment alive by itself; if it has been collected,
        /// OnConfigurationChanged skips the redraw.
        /// </summary>
        private WeakReference<MatchLineUpWidget> MatchLineUpWidget { get; set; } 
        protected MatchPreparationViewModel MatchPreparationViewModel
        {
            get { return ViewModel as MatchPreparationViewModel; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            
            SetContentView(Resource.Layout.View_Match_Preparation);

            //Initializing the Toolbar and setting it as the actionbar
            var mToolbar = FindViewById<global::Android.Support.V7.Widget.Toolbar>(Resource.Id.tOOLBAR);
            SetSupportActionBar(mToolbar);

            var submitButton = FindViewById<Button>(Resource.Id.doneButton);
            submitButton.Click += (sender, args) =>
            {
                MatchPreparationViewModel.MarkPreparationComplete();
            };
            
            //add the fragment programmatically
            var matchLineUpWidget = new MatchLineUpWidget { ViewModel = MatchPreparationViewModel.MatchLineUpWidgetViewModel };
            // The widget's view model data is loaded before the fragment exists, so its lists are
            // ready when OnStart renders.
            matchLineUpWidget.MatchLineUpWidgetViewModel.LoadData();
            MatchLineUpWidget = new WeakReference<MatchLineUpWidget>(matchLineUpWidget);

            var displayMetrics = new DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(displayMetrics);

            // The pitch gets the full screen height less 128 dp for the header: 1920 px at density
            // 3 gives 1920 - 384 = 1536 px.
            var menuHeaderHeight = CustomAndroidUtils.PxFromDp(this, 128);
            var pitchHeight = displayMetrics.HeightPixels - menuHeaderHeight;
            // Sizes must be set before the transaction commits, since the fragment's OnCreateView
            // reads them.
            matchLineUpWidget.LoadData(pitchHeight, displayMetrics.WidthPixels);

            var fragTransaction = SupportFragmentManager.BeginTransaction();
            // A line-up restored after recreation has no view model; the new one takes its place.
            if (SupportFragmentManager.Fragments != null)
                foreach (var restored in SupportFragmentManager.Fragments)
                    fragTransaction.Remove(restored);
            fragTransaction.Add(Resource.Id.prepContainer, matchLineUpWidget, "prepFrag");
            fragTransaction.Commit();
        }

        /// <summary>
        /// Repeats the sizing from OnCreate with the new display metrics, then clears, resizes the
        /// pitch and redraws, in that order, because SetPitch reads the sizes LoadData has just
        /// set.
        /// </summary>
        public override void OnConfigurationChanged(global::Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);

            MatchLineUpWidget matchLineUpWidget;
            MatchLineUpWidget.TryGetTarget(out matchLineUpWidget);
            if (matchLineUpWidget != null)
            {
                var displayMetrics = new DisplayMetrics();
                WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
            
                var menuHeaderHeight = CustomAndroidUtils.PxFromDp(this, 128);
                var pitchHeight = displayMetrics.HeightPixels - menuHeaderHeight;
                matchLineUpWidget.LoadData(pitchHeight, displayMetrics.WidthPixels);
                matchLineUpWidget.ClearPlayerIcons();
                matchLineUpWidget.SetPitch();
                matchLineUpWidget.RenderLineUp();
            }
        }

        #region Action Bar Methods

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            OnBackPressed();
            return true;
        }
        #endregion
    }
}
