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
        /// The property is named after the status screen but returns this screen's
        /// MatchSelectFormationViewModel; it is null if the bound view model is of another type.
        /// </summary>
        protected MatchSelectFormationViewModel MatchPlayerStatusViewModel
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
        /// Every action bar item, including the home/up arrow, acts as back; returning true marks
        /// the item as handled.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            OnBackPressed();
            return true;
        }
        #endregion
    }
}
