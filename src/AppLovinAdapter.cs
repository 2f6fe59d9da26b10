/*
 * Passes the SDK key to AppLovin and registers this object by name as its event listener, then
 * reacts to event strings: it shows an interstitial once loaded, falls back to AdMob through
 * AdsHandler on load failure, and invokes the continue callback when an ad closes.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using WelbeVel.Common;

public class AppLovinAdapter : Singleton<AppLovinAdapter>
{
    public string Key;

    void Start()
    {
        AppLovin.SetSdkKey(Key);
        AppLovin.SetUnityAdListener(gameObject.name);
    }

    private void onAppLovinEventReceived(string ev)
    {
        if (ev.Contains("LOADEDINTER"))
        {
            AppLovin.ShowInterstitial();

            Debug.Log("Showing Applovin interstitial");
        }
        if (ev.Contains("LOADFAILED"))
        {
            Debug.Log("There is no Applovin interstitial available.");

            // Requests an AdMob interstitial only when AdsHandler reports none preloaded, before
            // handing display to AdMob.
            if(!AdsHandler.Instance.AdmobAdsPreloaded)
            {
                Debug.Log("Trying to load interstitial ad!");
                AdmobAd.Instance().LoadInterstitialAd(true);
            }
            if (AdsHandler.Instance.onNetworkSwitched != null) {
                AdsHandler.Instance.onNetworkSwitched.Invoke();
            }
            AdsHandler.Instance.show_admob();
        }
        // These checks use exact matches, while the checks above match substrings.
        if (ev.Equals("HIDDENINTER") || ev.Equals("VIDEOSTOPPED"))
        {
            Debug.Log("Applovin hidden");
            if (AdsHandler.Instance.onContinue != null)
            {
                AdsHandler.Instance.onContinue.Invoke();
            }
        }
    }

}
