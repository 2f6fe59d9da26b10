// Stand-in for the AdMob plug-in, which reaches no ad server.
using UnityEngine;

public class AdmobAd
{
    static readonly AdmobAd instance = new AdmobAd();
    public bool interstitialLoaded, bannerShown;

    public static AdmobAd Instance() => instance;

    public void LoadInterstitialAd(bool preload)
    {
        interstitialLoaded = true;
        Debug.Log("AdMob interstitial loaded");
    }

    public void ShowInterstitialAd()
    {
        if (interstitialLoaded) Debug.Log("AdMob interstitial shown");
        interstitialLoaded = false;
    }

    public void ShowBannerAd() => Debug.Log("AdMob banner shown: " + (bannerShown = true));

    public void HideBannerAd() => Debug.Log("AdMob banner shown: " + (bannerShown = false));
}
