// Stand-in for Microsoft.AppCenter.Crashes and Microsoft.AppCenter.Analytics, which are not served here:
// what the app reports is written to the console instead of being sent to the crash and analytics service.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            Console.Error.WriteLine("[AppCenter.Crashes] " + exception?.GetType().Name + ": " + exception?.Message + Describe(properties));
        }

        internal static string Describe(IDictionary<string, string> properties) =>
            properties == null ? "" : " {" + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value)) + "}";
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            Console.Error.WriteLine("[AppCenter.Analytics] " + name + Crashes.Crashes.Describe(properties));
        }
    }
}
