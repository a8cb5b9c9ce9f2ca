/*
 * Shows the match line-up fragment, sized to the screen, inside a tab of the play-match screen.
 * OnCreate loads the line-up data before adding the fragment, and only then records the fragment
 * in a weak reference. HandleConfigurationChanged, called by the hosting tab activity, uses that
 * reference to size and draw the line-up again. A back press is turned into a messenger message
 * instead of leaving the screen directly.
 */
using Android.App;
using Android.OS;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using VelmeRex.Android.Messages;
using VelmeRex.Android.Utils;
using VelmeRex.Android.Views.Fragments.Widgets;
using VelmeRex.Core.ViewModels.Matches.PlayMatch.Match;
using System;
using Cirrious.MvvmCross.Droid.Views;
using Android.Content;
using VelmeRex.Core.Infrastructure;
using Android.Graphics;
using Android.Content.PM;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.NativeResolver;
using OxyPlot.Xamarin.Android;
using OxyPlot;
using Cirrious.MvvmCross.Droid.Fragging;
using VelmeRex.Android.Views.Base;

namespace VelmeRex.Android.Views.Matches.PlayMatch
{
    [global::Android.App.Activity]
    public class PlayMatchTacticsView : MvxFragmentActivity
    {
        /// <summary>
        /// Holds the fragment without keeping it alive; when TryGetTarget finds nothing, the redraw
        /// is skipped.
        /// </summary>
        private WeakReference<MatchLineUpWidget> MatchLineUpWidget { get; set; }

        protected new PlayMatchTacticsViewModel PlayMatchTacticsViewModel
        {
            get { return base.ViewModel as PlayMatchTacticsViewModel; }
        }

        /// <summary>
        /// Because OnCreate is async void, it hands control back to Android at the await, so the
        /// container stays empty and the weak reference stays unset until LoadData finishes.
        /// </summary>
        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.SetContentView(Resource.Layout.PlayMatchTacticsView);

            var fragment = new MatchLineUpWidget() { ViewModel = this.PlayMatchTacticsViewModel.MatchLineUpWidgetViewModel };
            // The view model data is loaded first; the fragment is sized, registered and added
            // only afterwards.
            await this.PlayMatchTacticsViewModel.MatchLineUpWidgetViewModel.LoadData();
            MatchLineUpWidget = new WeakReference<MatchLineUpWidget>(fragment);

            DisplayMetrics metrics = new DisplayMetrics();
            this.WindowManager.DefaultDisplay.GetMetrics(metrics);

            // The available height is the screen height in pixels minus the value PxFromDp returns
            // for 140; it is passed to the fragment together with the full width.
            var pix = CustomAndroidUtils.PxFromDp(this, 140);
            var height = metrics.HeightPixels - pix;

            fragment.LoadData(height, metrics.WidthPixels);
            var transaction = SupportFragmentManager.BeginTransaction();
            transaction.Add(Resource.Id.fragment_container, fragment, "prepFrag");
            transaction.Commit();
        }

        public void HandleConfigurationChanged()
        {
            MatchLineUpWidget matchLineUpWidget = null;
            // If OnCreate has not finished its awaited load, the reference is still unset and
            // there is nothing to lay out yet.
            this.MatchLineUpWidget?.TryGetTarget(out matchLineUpWidget);

            if (matchLineUpWidget != null)
            {
                DisplayMetrics metrics = new DisplayMetrics();
                this.WindowManager.DefaultDisplay.GetMetrics(metrics);
                var pix = CustomAndroidUtils.PxFromDp(this, 142);
                var height = metrics.HeightPixels - pix;
                matchLineUpWidget.LoadData(height, metrics.WidthPixels);
                // The icons are cleared after the new size has been given and before the pitch and
                // the line-up are drawn again.
                matchLineUpWidget.ClearPlayerIcons();
                matchLineUpWidget.SetPitch();
                matchLineUpWidget.RenderLineUp();
            }
        }

        public override void OnBackPressed()
        {
            // The base back handling is not called here. PlayMatchView subscribes to this message
            // and decides whether to leave.
            var messenger = Mvx.Resolve<IMvxMessenger>();
            messenger.Publish(new AndroidBackClickedMessage(String.Empty));
        }
    }
}
