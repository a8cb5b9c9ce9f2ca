/*
 * Drives the feedback path end to end through the shared app fixture. The test starts the app with
 * a team, reads the dashboard's feedback card and taps its button to show the feedback screen,
 * then taps each channel button in turn. It checks two process-wide static recorders: Tracker.Hits
 * for the analytics hits and ActivityHost.OtherApps for the intents handed to other apps. Both
 * recorders are cleared first so that only this test's entries are counted.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Gms.Analytics;
using VelmeRex.Android.Views;
using VelmeRex.Core;
using VelmeRex.Core.Infrastructure;
using Xunit;

namespace VelmeRex.Tests
{
    /// <summary>The dashboard's feedback card (FeedbackWidgetFragment) and the feedback screen (FeedbackView).</summary>
    [Collection("App")]
    public class FeedbackTests
    {
        /// <summary>
        /// Fixture shared by every class in the "App" xUnit collection; xUnit runs those classes
        /// one after another against the same AppFixture instance.
        /// </summary>
        private readonly AppFixture _app;

        public FeedbackTests(AppFixture app) { _app = app; }

        [Fact]
        public void CoachOpensFeedbackAndEachChannelIsTracked()
        {
            var main = _app.StartWithTeam();
            // Each list is locked while it is cleared, just as Hits is locked when it is copied
            // below. Clearing both here keeps hits and launches left by earlier tests in the
            // collection out of the exact sequence comparisons at the end.
            lock (Tracker.Hits) Tracker.Hits.Clear();
            lock (ActivityHost.OtherApps) ActivityHost.OtherApps.Clear();

            // The dashboard's third widget is the feedback card (DashboardView.AddWidgets); its button opens the feedback screen.
            var widget = Assert.IsType<FeedbackWidgetViewModel>(main.DashboardViewModel.Widgets[2]);
            // The card text, the e-mail subject and the mail intent's subject all contain the
            // session's app name, so the expectations are built from it rather than written out.
            var appName = Session.Instance.AppName;
            Assert.Contains(appName, widget.ContentText);
            // The button is looked up in the dashboard tab hosted under the tag "child1".
            // Shown.Single on the next line then requires that exactly one view model was shown.
            AppFixture.Tap(VelmeRex.Android.Resource.Id.FeedbackWidgetViewButton, AppFixture.Tab<DashboardView>("child1"));

            var feedback = Assert.IsType<FeedbackViewModel>(_app.Shown.Single());
            // The subject has two spaces between "Feedback" and the app name; the same string is
            // expected again on the mail intent at the end.
            Assert.Equal("Feedback  " + appName, feedback.EmailSubject);
            Assert.Equal(("Send us an e-mail", "Rate this app"), (feedback.txtMail, feedback.txtRate));

            // The buttons of FeedbackView, in its order.
            var view = Assert.IsType<VelmeRex.Android.FeedbackView>(ActivityHost.Top);
            // The taps must follow this order because both the event actions and the launched apps
            // below are compared as ordered sequences.
            foreach (var button in new[] { VelmeRex.Android.Resource.Id.FeedbackMailButton, VelmeRex.Android.Resource.Id.FeedbackRatingButton,
                VelmeRex.Android.Resource.Id.FeedbackFacebookButton, VelmeRex.Android.Resource.Id.FeedbackTwitterButton, VelmeRex.Android.Resource.Id.FeedbackPhoneButton,
                VelmeRex.Android.Resource.Id.FeedbackOCSPhoneButton, VelmeRex.Android.Resource.Id.FeedbackOCSWebsiteButton })
                AppFixture.Tap(button, view);

            List<IDictionary<string, string>> hits;
            lock (Tracker.Hits) hits = Tracker.Hits.ToList();
            // "&t" is the hit type, "&cd" the screen name and "&ea" the event action. Single
            // requires the screen to report exactly one screenview, and the seven event actions
            // must match the seven taps one for one.
            Assert.Equal("Feedback", hits.Single(h => h["&t"] == "screenview")["&cd"]);
            Assert.Equal(new[] { "FeedbackMail", "FeedbackRating", "FeedbackFacebook", "FeedbackTwitter", "FeedbackPhone", "FeedbackOCSPhone", "FeedbackOCSWebsite" },
                hits.Where(h => h["&t"] == "event").Select(h => h["&ea"]));

            // No store, Facebook or Twitter app here: the mail app takes the mail, the browser the web pages, the dialer the numbers.
            Assert.Equal(new[] { "mail ", "browser https://play.google.com/store/apps/details?id=com.example.hockeyapp", "browser https://www.facebook.com/examplepage",
                "browser https://twitter.com/exampleuser", "dialer tel:+31000000001", "dialer tel:+31000000002", "browser http://www.vendor.example" },
                ActivityHost.OtherApps.Select(a => a.App + " " + a.Intent.Data));
            // The mail launch comes first and its Data prints as nothing (the "mail " entry
            // above), so the subject and the send action are read from the intent itself.
            var mail = ActivityHost.OtherApps[0].Intent;
            Assert.Equal((Intent.ActionSend, "Feedback  " + appName), (mail.Action, (string)mail.Extras.Get(Intent.ExtraSubject)));
        }
    }
}
