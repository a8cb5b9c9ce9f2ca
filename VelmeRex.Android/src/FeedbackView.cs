/*
 * Screen offering several feedback and contact channels, each bound to one button in OnCreate.
 * Every handler first calls a tracking method on the bound FeedbackViewModel and then starts an
 * Android intent: compose mail, open a store listing, a Facebook or Twitter page, the phone dialer
 * or a web page. The store and social handlers try an app-specific URI first and fall back to a
 * web URL when the app check or launch throws. The mail and dial handlers swallow failures
 * instead. Every menu item acts as Back.
 */
using System;
using Android.App;
using Android.Content;
using Android.Gms.Analytics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using VelmeRex.Core;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Android.Views.Base;

namespace VelmeRex.Android
{
    [Activity]			
	public class FeedbackView : Views.Base.MvxActionBarActivity
	{
		public FeedbackView ()
		{
			
		}

        protected FeedbackViewModel FeedbackViewModel
        {
            // Yields null rather than throwing when ViewModel has another type. The click handlers
            // call through it directly, so a FeedbackViewModel must be bound.
            get { return ViewModel as FeedbackViewModel; }
        }

        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            // The layout must be set before the FindViewById calls below, which would otherwise
            // find nothing.
            this.SetContentView(Resource.Layout.feedback);

            // Setup toolbar
            var toolbar = FindViewById<global::Android.Support.V7.Widget.Toolbar> (Resource.Id.toolbar);
            // Registering the toolbar as the action bar routes its menu clicks to
            // OnOptionsItemSelected.
            SetSupportActionBar (toolbar);

            if (Session.Instance.IsTablet) {
                // Set visual parent width
                FrameLayout.LayoutParams nLayoutParams = new FrameLayout.LayoutParams(global::Android.Views.ViewGroup.LayoutParams.MatchParent, global::Android.Views.ViewGroup.LayoutParams.MatchParent);
                // On tablets the content is inset 200 pixels on the left and right, so the buttons
                // don't stretch across the whole screen. SetMargins takes raw pixels, not
                // density-scaled units.
                nLayoutParams.SetMargins(200, 0, 200, 0);
                this.FindViewById<LinearLayout>(Resource.Id.mainLayout).LayoutParameters = nLayoutParams;
            }

            // Setup onclick events
            this.FindViewById(Resource.Id.FeedbackMailButton).Click += (sender, e) => 
                {
                    // Each button handler only forwards to one private method below.
                    this.SendMail();
                };

            this.FindViewById(Resource.Id.FeedbackRatingButton).Click += (sender, e) =>
            {
                this.RateApp();
            };

            this.FindViewById(Resource.Id.FeedbackFacebookButton).Click += (sender, e) =>
            {
                this.OpenFacebook();
            };

            this.FindViewById(Resource.Id.FeedbackTwitterButton).Click += (sender, e) =>
            {
                this.OpenTwitter();
            };

            this.FindViewById(Resource.Id.FeedbackPhoneButton).Click += (sender, e) =>
            {
                this.CallNumber();
            };

            this.FindViewById(Resource.Id.FeedbackOCSPhoneButton).Click += (sender, e) =>
            {
                this.CallOCSNumber();
            };

            this.FindViewById(Resource.Id.FeedbackOCSWebsiteButton).Click += (sender, e) =>
            {
                this.OpenOCSWebsite();
            };


		}

        public override bool OnOptionsItemSelected(global::Android.Views.IMenuItem item)
        {
            // Every menu item, including the toolbar's up arrow, closes the screen as Back would.
            // Returning true marks the event handled.
            OnBackPressed();
            return true;
        }

        private void SendMail()
        {
            // Any exception, such as no installed app accepting the send intent, is caught and
            // ignored, so the click then has no visible effect.
            try
            {
                // Tracking runs before the intent is built, so the tap is counted even when no
                // mail app opens.
                FeedbackViewModel.TrackMail();
                var email = new Intent(Intent.ActionSend);
                email.PutExtra(Intent.ExtraSubject, FeedbackViewModel.EmailSubject);
                // ExtraEmail takes an array of recipient addresses, hence the one-element array.
                email.PutExtra(Intent.ExtraEmail, new[] { "feedback@company.example" });
                // This MIME type asks Android for apps that handle email messages.
                email.SetType("message/rfc822");

                StartActivity(email);


            }
            catch (Exception) {
                
            }
        }

        private void RateApp()
        {
            FeedbackViewModel.TrackRating();
            var bundleID = string.Empty;
            // The store package id depends on the sport the build is configured for. Field hockey
            // selects one id, and every other sport type selects the other.
            if (VelmeRex.Core.Infrastructure.Configuration.SportType == VelmeRex.Core.Infrastructure.SportType.FieldHockey)
            {
                bundleID = "com.example.hockeyapp";
            }
            else
            {
                bundleID = "com.example.footballapp";
            }

            try
            {
                // The market scheme opens the Play Store app. If nothing resolves it,
                // StartActivity throws and the catch opens the same listing over https.
                StartActivity(new Intent(Intent.ActionView, global::Android.Net.Uri.Parse("market://details?id=" + bundleID)));
            }
            catch (Exception)
            {
                StartActivity(new Intent(Intent.ActionView, global::Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=" + bundleID)));
            }
        }

        private void OpenFacebook()
        {
            FeedbackViewModel.TrackFacebook();
            var url = "https://www.facebook.com/examplepage";

            try
            {
                // GetPackageInfo throws when the Facebook app isn't installed, which sends control
                // to the browser fallback in the catch.
                var versionCode = PackageManager.GetPackageInfo("com.facebook.katana", 0).VersionCode;
                // App versions at or above this version code get the facewebmodal link that wraps
                // the page URL. Older versions get a page link by id instead.
                if (versionCode >= 3002850)
                {

                    // Link to Facebook page
                    var uri = global::Android.Net.Uri.Parse("fb://facewebmodal/f?href=" + url);
                    StartActivity(new global::Android.Content.Intent(Intent.ActionView, uri));

                }
                else
                {
                    // Link to Facebook profile if version is too old
                    StartActivity(new Intent(Intent.ActionView, global::Android.Net.Uri.Parse("fb://page/FACEBOOK_PAGE_ID")));
                }
            }
            catch (Exception)
            {
                // Reached when the app is missing or either app link fails to launch. The page
                // then opens in a browser.
                StartActivity(new Intent(Intent.ActionView, global::Android.Net.Uri.Parse(url)));
                        
            }
        }

        private void OpenTwitter()
        {
            FeedbackViewModel.TrackTwitter();
            Intent intent = null;
            try
            {
                // Acts as an installed-app check: it throws when the Twitter app is absent, which
                // selects the web URL in the catch.
                this.PackageManager.GetPackageInfo("com.twitter.android", 0);
                intent = new Intent(Intent.ActionView, global::Android.Net.Uri.Parse("twitter://user?screen_name=exampleuser"));
                StartActivity (intent);
            }
            catch (Exception)
            {
                intent = new Intent (Intent.ActionView, global::Android.Net.Uri.Parse ("https://twitter.com/exampleuser"));
                StartActivity(intent);
            }
        }

        private void CallNumber()
        {
            FeedbackViewModel.TrackPhone();
            try
            {

                // ActionDial only opens the dialer with the number filled in. The user still
                // places the call.
                var callIntent = new Intent(Intent.ActionDial);
                callIntent.SetData(global::Android.Net.Uri.Parse("tel:+31000000001"));
                StartActivity(callIntent);
            }
            catch (Exception)
            {
            }
        }

        private void CallOCSNumber()
        {
            FeedbackViewModel.TrackOCSPhone();
            try
            {
                var callIntent = new Intent(Intent.ActionDial);
                // Same flow as CallNumber, with the second number.
                callIntent.SetData(global::Android.Net.Uri.Parse("tel:+31000000002"));
                StartActivity(callIntent);
            }
            catch (Exception)
            {
            }
        }

        private void OpenOCSWebsite()
        {
            FeedbackViewModel.TrackOCSWebsite();
            var url = "http://www.vendor.example";
            // Opens in whatever app handles http URLs, normally a browser.
            Intent intent = new Intent(Intent.ActionView, global::Android.Net.Uri.Parse(url));
            StartActivity(intent);
        }
	}
}
