/*
 * Pauses play around an interstitial ad. ShowAd freezes time, shows a loading screen for 1.5 real
 * seconds, swaps to a black screen, starts AdsMaster's ad and waits five real seconds before
 * restoring time and the banner.
 */
using System.Collections;
using UnityEngine;

public class AdsAgent : MonoBehaviour {

    public GameObject loadingScreen;
    public GameObject blackScreen;

    public void ShowAd()
    {
        StartCoroutine(LoadingScreen());
    }

    public void HideBanner()
    {
        AdsMaster.instance.HideBanner();
    }

    public void DoubleCashReward()
    {
        AdsMaster.instance.RewardVideo(AdsMaster.RewardType.DoubleCash, null);
    }


    IEnumerator LoadingScreen()
        {
		AdsMaster.instance.HideBanner();
		loadingScreen.SetActive(true);
        
        Time.timeScale = 0;
        yield return StartCoroutine(WaitForRealTime(1.5f));

        blackScreen.SetActive(true);
        loadingScreen.SetActive(false);

        // Waits one frame so the black screen is shown before the ad starts.
        yield return null;

        StartCoroutine(AdsMaster.instance.ShowAdvertisement());
        yield return StartCoroutine(WaitForRealTime(5f));

        blackScreen.SetActive(false);
        Time.timeScale = 1;
        AdsMaster.instance.ShowBanner();
    }
    /// <summary>
    /// Counts real time because scaled time stops at timeScale 0. If time resumes mid-wait, it
    /// refreezes it and hides the banner again.
    /// </summary>
    public static IEnumerator WaitForRealTime(float delay)
    {
        while (true)
        {
            float pauseEndTime = Time.realtimeSinceStartup + delay;
            while (Time.realtimeSinceStartup < pauseEndTime)
            {
                if (Time.timeScale != 0)
                {
                    Time.timeScale = 0;
                    AdsMaster.instance.HideBanner();
                }
                yield return 0;
            }
            break;
        }
    }
}
