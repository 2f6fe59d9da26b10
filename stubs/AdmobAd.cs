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

    public void ShowBannerAd() => SetBanner(true);

    public void HideBannerAd() => SetBanner(false);

    void SetBanner(bool shown)
    {
        bannerShown = shown;
        Debug.Log("AdMob banner " + (shown ? "shown" : "hidden"));
    }
}
