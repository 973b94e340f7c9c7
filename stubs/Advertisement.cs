// Stand-in for Unity Ads, not its code: an ad service that can't be reached here. No ad is fetched
// or shown; Show writes one line to the console and counts the ads shown.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        /// <summary>Whether an ad is loaded; the host (a test) may say that none is.</summary>
        public static bool AdLoaded = true;

        public static int ShownCount;

        public static bool IsReady() => AdLoaded;

        public static void Show()
        {
            ShownCount++;
            Console.WriteLine("Advertisement (stand-in): an ad is shown");
        }
    }
}
