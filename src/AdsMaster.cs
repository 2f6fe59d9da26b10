/*
 * Routes the game's ad calls: banners go to AdMob, interstitial requests to AppLovin and rewarded
 * videos to Unity Ads. Awake makes the latest AdsMaster the static instance.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;

public class AdsMaster : MonoBehaviour {

    public static AdsMaster instance;

    public enum RewardType { DoubleCash }

    void Awake()
    {
        instance = this;
    }

    public void ShowBanner()
    {
        AdmobAd.Instance().ShowBannerAd();
    }

    public void HideBanner()
    {
        AdmobAd.Instance().HideBannerAd();
    }

    // AppLovinAdapter handles AppLovin's answer.
    public IEnumerator ShowAdvertisement()
    {
        AppLovin.PreloadInterstitial();
        yield break;
    }

    // The reward is granted only when the video was watched to the end.
    public void RewardVideo(RewardType type, UnityAction callback)
    {
        Advertisement.Show("rewardedVideo", result =>
        {
            if (result != ShowResult.Finished) return;
            // Example: a saved cash of 150 becomes 300, while a missing key reads as 0 and stays
            // 0.
            if (type == RewardType.DoubleCash) PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") * 2);
            if (callback != null) callback.Invoke();
        });
    }
}
