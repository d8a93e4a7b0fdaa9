/*
 * Stand-in for the banner-ad handler (not the ad network's code): there are no ads here, so
 * showing or hiding them is logged.
 */
using UnityEngine;

public static class AdvertisementHandler
{
    public static void ShowAds() { Debug.Log("ads shown"); }
    public static void HideAds() { Debug.Log("ads hidden"); }
}
