/*
 * Shows the formation selection layout with a toolbar as the action bar.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using VelmeRex.Android.Views.Base;
using VelmeRex.Core.ViewModels.Matches.PlayMatch;

namespace VelmeRex.Android.Views.Matches.PlayMatch
{
    [Activity]
    public class MatchSelectFormationView : MvxActionBarActivity
    {
        /// <summary>
        /// Returns null if the bound view model is not a MatchSelectFormationViewModel.
        /// </summary>
        protected MatchSelectFormationViewModel MatchSelectFormationViewModel
        {
            get { return ViewModel as MatchSelectFormationViewModel; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            
            SetContentView(Resource.Layout.View_Match_SelectFormation);

            //Initializing the Toolbar and setting it as the actionbar
            var mToolbar = FindViewById<global::Android.Support.V7.Widget.Toolbar>(Resource.Id.tOOLBAR);
            SetSupportActionBar(mToolbar);
        }

        #region Action Bar Methods

        /// <summary>
        /// Any menu item selection, such as the toolbar's back control, closes the screen via
        /// OnBackPressed.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            OnBackPressed();
            return true;
        }
        #endregion
    }
}
