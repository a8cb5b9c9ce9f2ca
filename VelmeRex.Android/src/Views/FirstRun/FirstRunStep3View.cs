/*
 * Shows the third first-run screen with the same tablet-dependent orientation lock, 600 dp content
 * column and back-acting toolbar as the other steps. Tapping the usage-data row opens the view
 * model's options dialog.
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
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]

    public class FirstRunStep3View : MvxActionBarActivity
    {
        protected new FirstRunStep3ViewModel FirstRunStep3ViewModel
        {
            get { return ViewModel as FirstRunStep3ViewModel; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            if (!Session.Instance.IsTablet)
                RequestedOrientation = ScreenOrientation.Portrait;

            SetContentView(Resource.Layout.FirstRunStep3View);

            FindViewById<ImageView>(Resource.Id.SportImageView).SetImageResource(Resource.Drawable.outside_sport_event_logo);
            if (Session.Instance.IsTablet)
            {
                var layoutParams = new LinearLayout.LayoutParams(CustomAndroidUtils.PxFromDp(ApplicationContext, 600), LinearLayout.LayoutParams.MatchParent);
                FindViewById<LinearLayout>(Resource.Id.LinearContent).LayoutParameters = layoutParams;
            }

            SetSupportActionBar(FindViewById<Toolbar>(Resource.Id.toolbar));

            // The whole row is clickable, not just its text. The view model is looked up at tap
            // time, so the handler uses whichever view model is bound when the tap happens.
            FindViewById<LinearLayout>(Resource.Id.UsageDataLayout).Click += delegate { FirstRunStep3ViewModel.PresentOptionsDialog(); };
        }

        /// <summary>
        /// Any menu item, including Up, consumes the event and goes back one step.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            OnBackPressed();
            return true;
        }
    }
}
