// Stand-in for the Appodeal ad SDK (AppodealAds.Unity.Api, not here): shows no ad, prints what it was asked to show.
using UnityEngine;

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 3;

        /// <summary>
        /// Always false here, whereas the SDK's show returns whether an ad was shown.
        /// </summary>
        public static bool show(int adTypes)
        {
            Debug.Log("Appodeal.show: " + (adTypes == INTERSTITIAL ? "INTERSTITIAL" : adTypes.ToString()) + " (no ad here)");
            return false;
        }
    }
}
