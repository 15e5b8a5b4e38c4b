// Stand-in for the Chartboost SDK (namespace ChartboostSDK: Chartboost, CBLocation): records the
// locations at which interstitials were shown.
using System.Collections.Generic;

namespace ChartboostSDK
{
    public sealed class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");

        readonly string name;
        CBLocation(string name) { this.name = name; }
        public override string ToString() => name;
    }

    public static class Chartboost
    {
        /// <summary>Stand-in only: the locations of the interstitials shown, in order.</summary>
        public static readonly List<CBLocation> interstitialsShown = new List<CBLocation>();

        public static void showInterstitial(CBLocation location) => interstitialsShown.Add(location);

        /// <summary>Stand-in only: forgets what was recorded.</summary>
        public static void Reset() => interstitialsShown.Clear();
    }
}
