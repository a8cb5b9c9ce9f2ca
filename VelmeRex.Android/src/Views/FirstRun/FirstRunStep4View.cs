/*
 * Shows the fourth first-run screen with the same orientation lock, tablet column width and
 * back-acting toolbar as the other steps. It also titles the toolbar from the view model. Tapping
 * the consent row opens the view model's options dialog.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using VelmeRex.Android.Utils;
using VelmeRex.Android.Views.Base;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.ViewModels.Base;
using VelmeRex.Core.ViewModels.FirstRun;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace VelmeRex.Android.Views.FirstRun
{
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]

    public class FirstRunStep4View : MvxActionBarActivity
    {
        protected FirstRunStep4ViewModel FirstRunStep4ViewModel
        {
            get { return ViewModel as FirstRunStep4ViewModel; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            if (!Session.Instance.IsTablet)
                RequestedOrientation = ScreenOrientation.Portrait;

            SetContentView(Resource.Layout.FirstRunStep4View);
            FindViewById<ImageView>(Resource.Id.SportImageView).SetImageResource(Resource.Drawable.outside_sport_event_logo);

            if (Session.Instance.IsTablet)
            {
                var layoutParams = new LinearLayout.LayoutParams(CustomAndroidUtils.PxFromDp(ApplicationContext, 600), LinearLayout.LayoutParams.MatchParent);
                FindViewById<LinearLayout>(Resource.Id.LinearContent).LayoutParameters = layoutParams;
            }

            SetSupportActionBar(FindViewById<Toolbar>(Resource.Id.toolbar));
            // The title is read through the BaseViewModel cast, which throws if the bound view
            // model does not derive from it.
            FindViewById<Toolbar>(Resource.Id.toolbar).Title = ((BaseViewModel) ViewModel).Title;

            // The view model is read at tap time through the property, which yields null for any
            // type other than FirstRunStep4ViewModel.
            FindViewById<LinearLayout>(Resource.Id.ConsentLayout).Click += delegate { FirstRunStep4ViewModel.PresentOptionsDialog(); };
        }

        /// <summary>
        /// Returns true for every item, so Up and any other toolbar item go back.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            OnBackPressed();
            return true;
        }
    }
}
