// Plain stand-in for Google Play Services Analytics (Android.Gms.Analytics): nothing is sent
// anywhere; each tracker records the hits it is asked to send.
using System.Collections.Generic;
using Android.Content;

namespace Android.Gms.Analytics
{
    public class GoogleAnalytics
    {
        /// <summary>
        /// Each call makes a new instance with its own dispatch period, unlike Google Analytics,
        /// which hands out one shared instance per app.
        /// </summary>
        public static GoogleAnalytics GetInstance(Context context) => new GoogleAnalytics();

        public int DispatchPeriod { get; private set; }

        public void SetLocalDispatchPeriod(int dispatchPeriodInSeconds) => DispatchPeriod = dispatchPeriodInSeconds;

        public Tracker NewTracker(string trackingId) => new Tracker(trackingId);
    }

    public class Tracker
    {
        /// <summary>Every hit sent by any tracker, with the screen name current at the time ("&cd").</summary>
        public static readonly List<IDictionary<string, string>> Hits = new List<IDictionary<string, string>>();

        private string _screenName;

        public Tracker(string trackingId) { TrackingId = trackingId; }

        public string TrackingId { get; }

        public bool ExceptionReporting { get; private set; }

        public void EnableExceptionReporting(bool enable) => ExceptionReporting = enable;

        public void SetScreenName(string screenName) => _screenName = screenName;

        public void Send(IDictionary<string, string> hit)
        {
            var sent = new Dictionary<string, string>(hit) { ["&tid"] = TrackingId };
            if (_screenName != null)
                sent["&cd"] = _screenName;
            lock (Hits) Hits.Add(sent);
        }
    }

    public static class HitBuilders
    {
        public abstract class HitBuilder
        {
            protected readonly Dictionary<string, string> Values = new Dictionary<string, string>();

            public IDictionary<string, string> Build() => new Dictionary<string, string>(Values);
        }

        public class ScreenViewBuilder : HitBuilder
        {
            public ScreenViewBuilder() { Values["&t"] = "screenview"; }
        }

        public class EventBuilder : HitBuilder
        {
            public EventBuilder() { Values["&t"] = "event"; }

            public EventBuilder SetCategory(string category) { Values["&ec"] = category; return this; }

            public EventBuilder SetAction(string action) { Values["&ea"] = action; return this; }

            public EventBuilder SetLabel(string label) { Values["&el"] = label; return this; }
        }

        public class ExceptionBuilder : HitBuilder
        {
            public ExceptionBuilder() { Values["&t"] = "exception"; }

            public ExceptionBuilder SetDescription(string description) { Values["&exd"] = description; return this; }

            public ExceptionBuilder SetFatal(bool fatal) { Values["&exf"] = fatal ? "1" : "0"; return this; }
        }
    }
}
