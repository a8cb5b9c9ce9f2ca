using System;
using System.Collections.Generic;
using System.Linq;
using Android.Gms.Analytics;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;
using VelmeRex.Core;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using VelmeRex.Core.ViewModels;
using Xunit;

namespace VelmeRex.Tests
{
    /// <summary>The dashboard's feedback card (FeedbackWidgetFragment) and the feedback screen (FeedbackView).</summary>
    [Collection("App")]
    public class FeedbackTests
    {
        private readonly AppFixture _app;

        public FeedbackTests(AppFixture app) { _app = app; }

        /// <summary>Records what a view model asks to show and loads it, as the presenter would.</summary>
        private class RecordingDispatcher : IMvxViewDispatcher
        {
            public readonly List<IMvxViewModel> Shown = new List<IMvxViewModel>();

            public bool RequestMainThreadAction(Action action) { action(); return true; }

            public bool ShowViewModel(MvxViewModelRequest request)
            {
                // CustomPresenter shows only view models that carry RequestedPresentation.
                Assert.NotEmpty(request.ViewModelType.GetCustomAttributes(typeof(RequestedPresentation), true));
                Shown.Add(new MvxViewModelLoader().LoadViewModel(request));
                return true;
            }

            public bool ChangePresentation(MvxPresentationHint hint) => true;
        }

        [Fact]
        public void CoachOpensFeedbackAndEachChannelIsTracked()
        {
            AppFixture.EmptyDatabase();
            DatabaseHelper.Instance.Connection.Insert(new Team { Name = "Hurricanes", NrOfPlayers = 11, DefaultHalfDurationInSeconds = 2100 });
            var main = (MainViewModel)_app.Start();
            var dispatcher = new RecordingDispatcher();
            Mvx.RegisterSingleton<IMvxViewDispatcher>(dispatcher);
            lock (Tracker.Hits) Tracker.Hits.Clear();

            // The dashboard's third widget is the feedback card (DashboardView.AddWidgets).
            var widget = Assert.IsType<FeedbackWidgetViewModel>(main.DashboardViewModel.Widgets[2]);
            var appName = Session.Instance.AppName;
            Assert.Contains(appName, widget.ContentText);
            widget.GoToFeedbackView();

            var feedback = Assert.IsType<FeedbackViewModel>(dispatcher.Shown.Single());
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
