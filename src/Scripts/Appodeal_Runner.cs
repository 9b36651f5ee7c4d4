/*
 * Shows an Appodeal interstitial ad when ShowInterstitial is called.
 */
using AppodealAds.Unity.Api;
using UnityEngine;

public class Appodeal_Runner : MonoBehaviour
{
    public void ShowInterstitial()
    {
        Appodeal.show(Appodeal.INTERSTITIAL);
    }
}
