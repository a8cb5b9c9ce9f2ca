/*
 * Activity for the new-matches screen. On create it sets a split layout on tablets and a single
 * layout on phones, and wires the floating action button to the view model's AddMatch. Each time
 * the activity resumes, it reloads the view model's data and records a view, so changes made on
 * other screens appear when the user returns.
 */
using System;
using Android.App;
using Cirrious.MvvmCross.Droid.Views;
using VelmeRex.Core.ViewModels.Matches;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using VelmeRex.Core.Infrastructure;
using com.refractored.fab;

namespace VelmeRex.Android.Views.Matches
{
    [Activity]
    public class MatchesNewView : MvxActivity
    {
        public MatchesNewView()
        { }

        /// <summary>
        /// Returns null when the bound view model is not a MatchesNewViewModel.
        /// </summary>
        protected MatchesNewViewModel MatchesNewViewModel => ViewModel as MatchesNewViewModel; 

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            if (Session.Instance.IsTablet)
                SetContentView(Resource.Layout.MatchesNewSplitView);
            else
                SetContentView(Resource.Layout.MatchesNewView);

            // Both layouts need a view with id fab, because this lookup is made whichever layout
            // was chosen.
            FindViewById<FloatingActionButton>(Resource.Id.fab).Click += MatchesNewActivity_Click;

        }

        void MatchesNewActivity_Click(object sender, EventArgs e)
        {
            MatchesNewViewModel.AddMatch();
        }

        protected override void OnResume()
        {
            base.OnResume();

            MatchesNewViewModel.LoadData();
            MatchesNewViewModel.TrackView();
        }
    }
}
