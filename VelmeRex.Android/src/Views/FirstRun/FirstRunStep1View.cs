/*
 * Runs the first first-run screen. On creation it stores in the shared Session whether the device
 * is a tablet, and the later steps read that flag to lock phones to portrait and give tablets a
 * 600 dp content column. It then titles the toolbar from the view model. Each time the activity
 * starts, it checks for an older database file beside the current one. If one exists, its path
 * goes to the view model's upgrade, and afterwards the file is renamed so the next start finds
 * nothing to upgrade.
 */
using System;
using System.IO;
using Acr.UserDialogs;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Android.Widget;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.CrossCore;
using VelmeRex.Core.Services.NativeResolver;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.ViewModels.FirstRun;
using VelmeRex.Android.Utils;

namespace VelmeRex.Android.Views.FirstRun
{
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class FirstRunStep1View : MvxActivity
    {
        protected new FirstRunStep1ViewModel FirstRunStep1ViewModel
        {
            get { return ViewModel as FirstRunStep1ViewModel; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            UserDialogs.Init(this);
            // This must be set before the tablet checks below, and before the later steps, which
            // only read the flag.
            Session.Instance.IsTablet = IsTablet();

            if (!Session.Instance.IsTablet)
                RequestedOrientation = ScreenOrientation.Portrait;

            SetContentView(Resource.Layout.FirstRunStep1View);

            FindViewById<ImageView>(Resource.Id.SportImageView).SetImageResource(Resource.Drawable.outside_sport_event_logo);

            if (Session.Instance.IsTablet)
            {
                var layoutParams = new LinearLayout.LayoutParams(CustomAndroidUtils.PxFromDp(ApplicationContext, 600), LinearLayout.LayoutParams.MatchParent);
                FindViewById<LinearLayout>(Resource.Id.LinearContent).LayoutParameters = layoutParams;
            }

            FindViewById<global::Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar).Title = FirstRunStep1ViewModel.Title;

            UserDialogs.Init(this);
        }

        protected override void OnStart()
        {
            base.OnStart();  
            TryUpgrade();
        }

        /// <summary>
        /// The old path is the current path with its file name replaced, so .../databasev2.db
        /// becomes .../data. Once the upgrade finishes, the old file is moved to databu.sql. Any
        /// earlier databu.sql is deleted first because File.Move fails when the target exists.
        /// </summary>
        private async void TryUpgrade()
        {
            var nativeResolver = Mvx.Resolve<INativeResolverService>();
            var databasePathV1 = nativeResolver.GetDatabasePath().Replace("databasev2.db", "data");

            if (File.Exists(databasePathV1))
            {
                await ((FirstRunStep1ViewModel) ViewModel).TryUpgrade(databasePathV1);
                var databasePathUpgrade1 = nativeResolver.GetDatabasePath().Replace("databasev2.db", "databu.sql");
                if (File.Exists(databasePathUpgrade1))
                {
                    File.Delete(databasePathUpgrade1);
                }
                File.Move(databasePathV1, databasePathUpgrade1);
            }
        }

        /// <summary>
        /// Writes the bundled asset named "data" to the personal folder, replacing any file already
        /// there.
        /// </summary>
        public void CopyOldDataBase()
        {
            var path = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "data");
            var exists = File.Exists(path);
            if (exists)
            {
                File.Delete(path);
            }
            using (var stream = Resources.Assets.Open("data"))
            {
                using (var writeStream = File.Create(path))
                {
                    stream.CopyTo(writeStream);
                }
            }
        }

        /// <summary>
        /// Treats a device as a tablet when its smallest side in dp (pixels divided by density) is
        /// at least 600. For example, 1200x1920 px at density 2.0 gives 600 dp, so true; 1080x1920
        /// px at 3.0 gives 360 dp, so false.
        /// </summary>
        private bool IsTablet()
        {
            DisplayMetrics displayMetrics = new DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
            int wi = displayMetrics.WidthPixels;
            int hi = displayMetrics.HeightPixels;
            float den = displayMetrics.Density;
            float width = wi / den;
            float height = hi / den;

            float smallestWidth = Math.Min(width, height);
            return smallestWidth >= 600;
        }
    }
}
