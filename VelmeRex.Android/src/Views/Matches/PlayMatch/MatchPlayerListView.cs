/*
 * Shows the match player list under a toolbar. The Done button pushes the list changes into the
 * view model and goes back, and the data is reloaded whenever the activity restarts after being
 * stopped.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using VelmeRex.Android.Views.Base;
using VelmeRex.Core.ViewModels.Matches.PlayMatch;

namespace VelmeRex.Android.Views.Matches.PlayMatch
{
    [Activity]
    public class MatchPlayerListView : MvxActionBarActivity
    {
        protected MatchPlayerListViewModel MatchPlayerListViewModel
        {
            get { return ViewModel as MatchPlayerListViewModel; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            
            SetContentView(Resource.Layout.View_Match_Player_List);

            //Initializing the Toolbar and setting it as the actionbar
            var mToolbar = FindViewById<global::Android.Support.V7.Widget.Toolbar>(Resource.Id.tOOLBAR);
            SetSupportActionBar(mToolbar);

            var submitButton = FindViewById<Button>(Resource.Id.doneButton);
            submitButton.Click += (sender, args) =>
            {
                // Updates the list before leaving, so the change is made before navigation back.
                MatchPlayerListViewModel.UpdateList();
                OnBackPressed();
            };
        }

        protected override void OnRestart()
        {
            base.OnRestart();
            MatchPlayerListViewModel.LoadData();
        }

        #region Action Bar Methods

        /// <summary>
        /// Selecting any menu item, such as the toolbar's back control, leaves the screen.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            OnBackPressed();
            return true;
        }
        #endregion
    }
}
