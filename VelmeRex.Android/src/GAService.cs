/*
 * Lazily created single instance that owns the process-wide Google Analytics tracker. Initialize
 * must run before any Track_ method, because those methods send through the static tracker that
 * Initialize creates. Each Track_ method builds one hit (a screen view, an event or an exception)
 * and returns without sending in test versions.
 */
using System;
using Android.Gms.Analytics;
using Android.App;
using VelmeRex.Core.Infrastructure;

namespace VelmeRex.Android
{
	public class GAService
	{

        static GoogleAnalytics GAInstance;
		static Tracker GATracker;
		static GAService instance;

		private GAService()
		{
		}

	    public static GAService GetGASInstance()
		{
			if (instance == null)
			{
				instance = new GAService();
			}
			return instance;
		}

		//this initialises Google Analytics app-wide
	    public void Initialize()
		{
			GAInstance = GoogleAnalytics.GetInstance(Application.Context);
			// Queued hits are dispatched every 10 seconds.
			GAInstance.SetLocalDispatchPeriod(10);

            // The tracking property is chosen by the configured sport, so each sport build reports
            // to its own property.
            if (Configuration.SportType == SportType.FieldHockey) {
                GATracker = GAInstance.NewTracker("UA-00000000-1");
            } else {
                GATracker = GAInstance.NewTracker("UA-00000000-2");
            }

			// Lets the tracker report uncaught exceptions on its own.
			GATracker.EnableExceptionReporting(true);
		}

        //track a page view, updates all the GA stuff
        public void Track_App_Page(string PageNameToTrack)
		{
            // Outside test versions, GATracker must already have been set by Initialize.
            if (Core.Infrastructure.Configuration.IsTestVersion)
                return;			

            GATracker.SetScreenName(PageNameToTrack);
			GATracker.Send(new HitBuilders.ScreenViewBuilder().Build());
		}

		//track an app event
	    public void Track_App_Event(string GAEventCategory, string EventToTrack, string parameters = "")
		{
            if (Core.Infrastructure.Configuration.IsTestVersion)
                return;

            var events = new HitBuilders.EventBuilder();
            events.SetCategory(GAEventCategory);
            events.SetAction(EventToTrack);
            events.SetLabel(parameters);
            GATracker.Send(events.Build());
        }

		//track an exception event
	    public void Track_App_Exception(string ExceptionMessageToTrack, bool isFatalException)
		{
            if (Core.Infrastructure.Configuration.IsTestVersion)
                return;

            var exceptions = new HitBuilders.ExceptionBuilder();
            exceptions.SetDescription(ExceptionMessageToTrack);
            exceptions.SetFatal(isFatalException);

            GATracker.Send(exceptions.Build());
		}

	}
}
