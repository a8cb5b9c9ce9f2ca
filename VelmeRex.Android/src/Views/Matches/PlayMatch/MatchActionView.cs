/*
 * Shows the running match screen and adds a weather row once weather has been fetched. OnCreate
 * sets up the layout and tablet margins. OnStart fetches weather each time the activity becomes
 * visible and fills in the icon and text when a result exists. OnRestart reloads the match data by
 * id when the user comes back to a stopped screen.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Gms.Analytics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.ViewModels;
using VelmeRex.Android.Converters;
using VelmeRex.Android.Utils;
using VelmeRex.Android.Views.Base;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.NativeResolver;
using VelmeRex.Core.ViewModels.Matches.PlayMatch;
using Android.Support.V7.Widget;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace VelmeRex.Android.Views.Matches.PlayMatch
{
    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MatchActionView : MvxActionBarActivity
    {
        public MatchActionView()
        {
        }

        protected MatchActionViewModel MatchActionViewModel
        {
            get { return ViewModel as MatchActionViewModel; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.MatchActionView);

            var toolbar = FindViewById<Toolbar>(Resource.Id.MatchActionView_Toolbar);
            SetSupportActionBar(toolbar);

            if (Session.Instance.IsTablet)
            {
                LinearLayout.LayoutParams parameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
                // The side margins are raw pixels, while top and bottom are 5 dp converted to
                // pixels for the device density.
                parameters.SetMargins(200, CustomAndroidUtils.PxFromDp(this, 5), 200, CustomAndroidUtils.PxFromDp(this, 5));
                FindViewById<LinearLayout>(Resource.Id.MatchActionView_MainLayout).LayoutParameters = parameters;
            }
        }

        /// <summary>
        /// This is async void: base.OnStart and the start of the fetch run synchronously, and the
        /// rest runs after the weather returns. With no weather, the row's visibility stays as the
        /// layout sets it.
        /// </summary>
        protected override async void OnStart()
        {
            base.OnStart();

            await MatchActionViewModel.GetWeather();

            if (MatchActionViewModel.Weather != null)
            {
                var converter = new MatchEventIconConverter();
                // The icon converter takes a MatchEvent, so a payload is built from the weather
                // type's integer followed by a bar; a type with value 2 gives "2|".
                var weatherImage = converter.GetWeatherImage(new MatchEvent()
                    {
                        PayLoad = $"{string.Empty}{(int)MatchActionViewModel.Weather.Type}|"
                    });

                FindViewById<ImageView>(Resource.Id.MatchActionView_Weather).SetImageResource(weatherImage);
                FindViewById(Resource.Id.MatchActionView_WeatherLayout).Visibility = ViewStates.Visible;
                FindViewById<TextView>(Resource.Id.MatchActionView_WeatherInfo).Text = MatchActionViewModel.FormattedWeather;
            }
        }

        protected override void OnRestart()
        {
            base.OnRestart();

            // OnRestart runs only when the activity comes back from the stopped state, not on
            // first launch, so the data is reloaded for the same match id after other screens.
            MatchActionViewModel.LoadData(MatchActionViewModel.Match.Id);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                default:
                    OnBackPressed();
                    break;
            }

            return true;
        }
    }
}
