using System.Collections.Generic;
using System.Linq;
using Android.Gms.Analytics;
using VelmeRex.Core;
using VelmeRex.Core.Infrastructure;
using Xunit;

namespace VelmeRex.Tests
{
    /// <summary>The dashboard's feedback card (FeedbackWidgetFragment) and the feedback screen (FeedbackView).</summary>
    [Collection("App")]
    public class FeedbackTests
    {
        private readonly AppFixture _app;

        public FeedbackTests(AppFixture app) { _app = app; }

        [Fact]
        public void CoachOpensFeedbackAndEachChannelIsTracked()
        {
            var main = _app.StartWithTeam();
            lock (Tracker.Hits) Tracker.Hits.Clear();

            // The dashboard's third widget is the feedback card (DashboardView.AddWidgets).
            var widget = Assert.IsType<FeedbackWidgetViewModel>(main.DashboardViewModel.Widgets[2]);
            var appName = Session.Instance.AppName;
            Assert.Contains(appName, widget.ContentText);
            widget.GoToFeedbackView();

            var feedback = Assert.IsType<FeedbackViewModel>(_app.Shown.Single());
            Assert.Equal("Feedback  " + appName, feedback.EmailSubject);
            Assert.Equal(("Send us an e-mail", "Rate this app"), (feedback.txtMail, feedback.txtRate));

            // The buttons of FeedbackView, in its order.
            feedback.TrackMail();
            feedback.TrackRating();
            feedback.TrackFacebook();
            feedback.TrackTwitter();
            feedback.TrackPhone();
            feedback.TrackOCSPhone();
            feedback.TrackOCSWebsite();

            List<IDictionary<string, string>> hits;
            lock (Tracker.Hits) hits = Tracker.Hits.ToList();
            Assert.Equal("Feedback", hits.Single(h => h["&t"] == "screenview")["&cd"]);
            Assert.Equal(new[] { "FeedbackMail", "FeedbackRating", "FeedbackFacebook", "FeedbackTwitter", "FeedbackPhone", "FeedbackOCSPhone", "FeedbackOCSWebsite" },
                hits.Where(h => h["&t"] == "event").Select(h => h["&ea"]));
        }
    }
}
