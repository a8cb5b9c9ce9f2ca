/*
 * Shows the match-type screen as an MvvmCross fragment activity. It picks a tablet or phone layout
 * when created and reports a view-tracking event to its view model each time it resumes.
 */
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Droid.Fragging;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.Plugins.Messenger;
using global::Android.App;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Messages;
using VelmeRex.Core.ViewModels.Matches;

namespace VelmeRex.Android.Views
{
    [Activity]
    public class MatchTypeView : MvxFragmentActivity
    {
        public MatchTypeView()
        {
        }

        /// <summary>
        /// The as cast yields null when the bound view model has another type.
        /// </summary>
        protected MatchTypeViewModel MatchTypeViewModel
        {
            get
            {
                return this.ViewModel as MatchTypeViewModel;
            }
        }

        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            
            if (Session.Instance.IsTablet)
            {
                this.SetContentView(Resource.Layout.MatchTypeViewTablet);
            }
            else
            {
                this.SetContentView(Resource.Layout.MatchTypeView);
            }
        }

        protected override void OnResume()
        {
            // Runs on every return to the foreground, not only on first display, so each resume is
            // tracked.
            base.OnResume();

            // Tracking
            MatchTypeViewModel.TrackView();
        }
    }
}
