// Stand-in for the Chartboost SDK; it is not the SDK. Nothing leaves the machine: with an app id and
// a signature, a cache request always caches an interstitial.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    public static class Chartboost
    {
        /// <summary>How many interstitials were shown.</summary>
        public static int shown;

        static string appId;
        static string appSignature;
        static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();

        public static void CreateWithAppId(string id, string signature)
        {
            appId = id;
            appSignature = signature;
        }

        public static void cacheInterstitial(CBLocation location)
        {
            if (!string.IsNullOrEmpty(appId) && !string.IsNullOrEmpty(appSignature)) cached.Add(location);
        }

        public static bool hasInterstitial(CBLocation location) { return cached.Contains(location); }

        public static void showInterstitial(CBLocation location)
        {
            if (!cached.Remove(location)) return;
            Console.WriteLine("[Chartboost interstitial shown]");
            shown++;
        }

        internal static void Clear()
        {
            shown = 0;
            appId = appSignature = null;
            cached.Clear();
        }
    }
}
