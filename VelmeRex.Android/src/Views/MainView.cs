/*
 * Builds the app's main tabbed screen. It first decides whether the device counts as a tablet and
 * stores that in the shared Session, then locks phones to portrait, sets up the toolbar and adds
 * four tabs, each hosting the view for one child view model of MainViewModel. The tablet flag must
 * be set before the tabs are added, because AddTab reads it to shrink the tab indicators on
 * phones. Every toolbar menu item leads to the settings view.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.ViewModels;
using VelmeRex.Core.Infrastructure;
using System;
using Cirrious.MvvmCross.Binding.Droid.Views;
using VelmeRex.Core.ViewModels;
using Android.Support.V7.Widget;
using Android.Content.PM;
using Android.Util;
using Acr.UserDialogs;

namespace VelmeRex.Android.Views
{
    /// <summary>
    /// With these flags, rotation or a screen size change does not recreate the activity.
    /// </summary>
    [global::Android.App.Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class MainView : MvxTabActivity
    {


        protected new MainViewModel MainViewModel
        {
            // This is null when the bound view model is not a MainViewModel, and the reads in
            // OnCreate would then throw.
            get { return base.ViewModel as MainViewModel; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            UserDialogs.Init(this.Application);
            Session.Instance.IsTablet = IsTablet();

            if (!Session.Instance.IsTablet)
            {
                this.RequestedOrientation = ScreenOrientation.Portrait;
            }

            this.SetContentView(Resource.Layout.MainView);

            var appBar = FindViewById<global::Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);

            appBar.Title = MainViewModel.TitleText;

            if (Configuration.SportType == SportType.Football)
            {
                appBar.NavigationIcon = Resources.GetDrawable(Resource.Drawable.soccer_player_icon);
            }
            else
            {
                appBar.NavigationIcon = Resources.GetDrawable(Resource.Drawable.hockey_player_icon);
            }

            appBar.InflateMenu(Resource.Menu.toolbar_menu);
            appBar.MenuItemClick +=toolbar_MenuItemClick;

            // The index passed to AddTab must equal the tab's position, because AddTab styles the
            // indicator found at that index in the TabWidget.
            AddTab("child1", MainViewModel.HomeText, MainViewModel.DashboardViewModel, 0);
            AddTab("child2", MainViewModel.TeamText, MainViewModel.TeamsViewModel, 1);
            AddTab("child3", MainViewModel.MatchesText, MainViewModel.MatchTypeViewModel, 2);
            AddTab("child4", MainViewModel.StatisticsText, MainViewModel.StatisticsViewModel, 3);
          
        }

        private void AddTab(string tag, string title, IMvxViewModel viewModel, int index)
        {
            var tabSpec = TabHost.NewTabSpec(tag);
            tabSpec.SetIndicator(title);
            tabSpec.SetContent(this.CreateIntentFor(viewModel));
            TabHost.AddTab(tabSpec);

            if (!Session.Instance.IsTablet)
            {
                // Relies on the indicator being a LinearLayout whose second child is the title
                // TextView; otherwise one of the casts fails.
                LinearLayout ly = (LinearLayout)TabHost.TabWidget.GetChildAt(index);
                ly.SetPadding(0, 0, 0, 0);

                TextView txtView = (TextView)ly.GetChildAt(1);
                txtView.SetTextSize(ComplexUnitType.Sp, 10f);
            }
        }

    
    
        private void toolbar_MenuItemClick(object sender, global::Android.Support.V7.Widget.Toolbar.MenuItemClickEventArgs e)
        {
            // Runs for every item of the toolbar menu, without checking which one was tapped.
            MainViewModel.NavigateToSettingsView(false);
        }
          
        /// <summary>
        /// Classifies the device by its smallest width in dp. For example, 1080x1920 px at density
        /// 3 gives 360x640 dp, whose smallest side 360 makes it a phone, while 1600x2560 px at
        /// density 2 gives 800x1280 dp, which makes it a tablet.
        /// </summary>
        private bool IsTablet()
        {
            DisplayMetrics metrics = new DisplayMetrics();
            this.WindowManager.DefaultDisplay.GetMetrics(metrics);
            int width = metrics.WidthPixels;
            int height = metrics.HeightPixels;
            float dens = metrics.Density;

            float widthInDp = width / dens;
            float heightInDp = height / dens;

            float smallestWidth = Java.Lang.Math.Min(widthInDp, heightInDp);

            return smallestWidth >= 600;

        }
    }
}
