/*
 * Shows the top scorers screen: it inflates the layout, installs its toolbar as the action bar,
 * and then asks the view model to load the scorers.
 */
using Android.OS;
using Android.Widget;
using VelmeRex.Core.ViewModels.Settings;
using Acr.UserDialogs;
using Android.Gms.Analytics;
using Android.App;
using Android.Support.V7.Widget;
using Android.Support.V4.App;
using VelmeRex.Android.Views.Fragments.Settings;
using Android.Views;
using Android.Graphics;
using Android.Util;
using Android.Graphics.Drawables;
using Android.Animation;
using VelmeRex.Android.Views.Base;
using VelmeRex.Core;
using Android.Runtime;

namespace VelmeRex.Android
{
    [Activity(ConfigurationChanges=global::Android.Content.PM.ConfigChanges.ScreenSize | global::Android.Content.PM.ConfigChanges.Orientation)]			
    public class TopScorersView : Views.Base.MvxActionBarActivity
    {
        public TopScorersView ()
        {
            
        }
        /// <summary>
        /// Uses an "as" cast, so it is null when the bound ViewModel is not a TopScorersViewModel;
        /// the LoadData call in OnCreate would then throw.
        /// </summary>
        protected TopScorersViewModel TopScorersViewModel
        {
            get { return ViewModel as TopScorersViewModel; }
        }

        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            // The layout must be set before the toolbar lookup below, or FindViewById finds
            // nothing.
            this.SetContentView(Resource.Layout.topscorers);

            // Setup toolbar
            var toolbar = FindViewById<global::Android.Support.V7.Widget.Toolbar> (Resource.Id.toolbar);
            SetSupportActionBar (toolbar);
            // Data loads each time the activity is created; rotation does not recreate it, because
            // of the ConfigurationChanges flags.
            TopScorersViewModel.LoadData ();
        }

        public override bool OnOptionsItemSelected(global::Android.Views.IMenuItem item)
        {
            // Any menu item, including Up, acts as Back.
            OnBackPressed();
            // Returning true marks the item as handled.
            return true;
        }
    }
}
