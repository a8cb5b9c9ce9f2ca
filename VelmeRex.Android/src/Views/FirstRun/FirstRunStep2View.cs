/*
 * Shows the second first-run screen using the tablet flag that the first step stored in Session.
 * Phones are locked to portrait, and tablets get a fixed 600 dp content column. The toolbar
 * becomes the support action bar, and every menu item acts as Back.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using VelmeRex.Android.Utils;
using VelmeRex.Android.Views.Base;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.ViewModels.FirstRun;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace VelmeRex.Android.Views.FirstRun
{
    /// <summary>
    /// AdjustResize shrinks the layout when the soft keyboard opens, so input fields near the
    /// bottom stay reachable.
    /// </summary>
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize , WindowSoftInputMode = SoftInput.AdjustResize)]

    public class FirstRunStep2View : MvxActionBarActivity
    {
        /// <summary>
        /// The new modifier hides an inherited FirstRunStep2ViewModel; the cast yields null for any other
        /// view model type.
        /// </summary>
        protected new FirstRunStep2ViewModel FirstRunStep2ViewModel
        {
            get { return ViewModel as FirstRunStep2ViewModel; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            if (!Session.Instance.IsTablet)
                RequestedOrientation = ScreenOrientation.Portrait;

            SetContentView(Resource.Layout.FirstRunStep2View);


            FindViewById<ImageView>(Resource.Id.SportImageView).SetImageResource(Resource.Drawable.outside_sport_event_logo);
            if (Session.Instance.IsTablet)
            {
                // 600 dp is converted to pixels for this device, and the column keeps full height
                // instead of stretching across the screen.
                var layoutParams = new LinearLayout.LayoutParams(CustomAndroidUtils.PxFromDp(ApplicationContext, 600), LinearLayout.LayoutParams.MatchParent);
                FindViewById<LinearLayout>(Resource.Id.LinearContent).LayoutParameters = layoutParams;
            }

            SetSupportActionBar(FindViewById<Toolbar>(Resource.Id.toolbar));
        }

        /// <summary>
        /// Returns true for every item, including the Up arrow, so any toolbar action returns to
        /// the previous step.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            OnBackPressed();
            return true;
        }
    }
}
