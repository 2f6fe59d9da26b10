/*
 * Loads an AdMob interstitial on Start and shows it in show_admob; AdmobAdsPreloaded is true from
 * that load until the next show.
 */
using UnityEngine.Events;
using WelbeVel.Common;

public class AdsHandler : Singleton<AdsHandler>
{
    public bool AdmobAdsPreloaded;
    public UnityAction onNetworkSwitched;
    public UnityAction onContinue;

    void Start()
    {
        AdmobAd.Instance().LoadInterstitialAd(true);
        AdmobAdsPreloaded = true;
    }

    public void show_admob()
    {
        AdmobAd.Instance().ShowInterstitialAd();
        AdmobAdsPreloaded = false;
    }
}
