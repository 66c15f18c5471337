// Stand-in for the Unity Ads SDK; it is not the SDK. Nothing leaves the machine: once initialised
// with a game id that is not empty, an ad is always ready.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        /// <summary>How many ads were shown.</summary>
        public static int shown;

        static string gameId;

        public static bool isInitialized { get; private set; }

        public static void Initialize(string id)
        {
            gameId = id;
            isInitialized = true;
        }

        public static bool IsReady() { return isInitialized && !string.IsNullOrEmpty(gameId); }

        public static void Show()
        {
            Console.WriteLine("[Unity Ads shown]");
            shown++;
        }

        internal static void Clear()
        {
            shown = 0;
            gameId = null;
            isInitialized = false;
        }
    }
}
