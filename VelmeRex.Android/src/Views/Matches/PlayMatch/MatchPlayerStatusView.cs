/*
 * Shows the match player status layout with a toolbar as the action bar; selecting any menu item
 * goes back.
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
    public class MatchPlayerStatusView : MvxActionBarActivity
    {
        protected MatchPlayerStatusViewModel MatchPlayerStatusViewModel
        {
            get { return ViewModel as MatchPlayerStatusViewModel; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            
            SetContentView(Resource.Layout.View_Match_PlayerStatus);

            //Initializing the Toolbar and setting it as the actionbar
            var mToolbar = FindViewById<global::Android.Support.V7.Widget.Toolbar>(Resource.Id.tOOLBAR);
            SetSupportActionBar(mToolbar);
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
