/*
 * Activity for the old-matches screen. It sets one layout on create, and on every resume it
 * reloads the view model's data and records a view.
 */
using Android.App;
using Cirrious.MvvmCross.Droid.Views;
using VelmeRex.Core.ViewModels.Matches;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;

namespace VelmeRex.Android.Views.Matches
{
    [Activity]
    public class MatchesOldView : MvxActivity
    {
        public MatchesOldView()
        { }

        protected MatchesOldViewModel MatchesOldViewModel => ViewModel as MatchesOldViewModel; 

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.MatchesOldView);
        }

        protected override void OnResume()
        {
            base.OnResume();

            // This runs on every resume, not only the first, so the list is refreshed whenever the
            // screen comes back to the front.
            MatchesOldViewModel.LoadData();
            MatchesOldViewModel.TrackView();
        }
    }
}
