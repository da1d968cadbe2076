// Stand-in for Unity Ads (namespace UnityEngine.Advertisements): there is no ad service here. Initialize keeps the
// game id, an ad is ready once it was initialised, and Show prints that a video ad was shown.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        internal static string gameId;

        public static void Initialize(string gameId) => Advertisement.gameId = gameId;
        public static bool IsReady() => gameId != null;
        public static void Show() => Console.WriteLine("ad: a video ad was shown (no ad service here)");
    }
}
