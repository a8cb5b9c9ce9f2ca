// Stand-in for Xamarin.Insights (a crash and analytics service that cannot be reached here).
// Plain: it records the key it was started with and each report it is sent.
using System;
using System.Collections.Generic;

namespace Xamarin
{
    public static class Insights
    {
        public const string DebugModeKey = "debug";

        public enum Severity { Warning, Error, Critical }

        public static readonly List<KeyValuePair<Exception, Severity>> Reports = new List<KeyValuePair<Exception, Severity>>();

        public static string ApiKey { get; private set; }

        public static void Initialize(string apiKey, object appContext) => ApiKey = apiKey;

        public static void Report(Exception exception, Severity warningLevel)
        {
            lock (Reports) Reports.Add(new KeyValuePair<Exception, Severity>(exception, warningLevel));
        }
    }
}
