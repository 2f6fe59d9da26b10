/*
 * Pauses gameplay while a shop is open. ShowShop sets timeScale to 0 and runs a timed sequence of
 * loading screen, black screen and advertisement, and CloseShop hides the panel and sets timeScale
 * back to 1. Every wait uses real time, because scaled-time waits would stall while timeScale is
 * 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ShopGameplay : MonoBehaviour
{
	public GameObject loadingScreen, blackScreen, shopPanel, shopScrollRect;

	public void ShowShop(){
	    Time.timeScale = 0;
		StartCoroutine(LoadingScreen());
		shopScrollRect.SetActive(true);
	}

	public void CloseShop(){
		StartCoroutine(LoadingScreenCloseShop());
		shopScrollRect.SetActive(false);
	}

	IEnumerator LoadingScreen(){
		AdsMaster.instance.HideBanner ();

		loadingScreen.SetActive(true);
        shopPanel.transform.localScale = Vector3.one;
		yield return StartCoroutine(WaitForRealTime(1.5f));
        blackScreen.SetActive(true);
        loadingScreen.SetActive(false);

		yield return null;
		StartCoroutine(AdsMaster.instance.ShowAdvertisement());
        // The advertisement coroutine is not awaited, so this fixed 5-second wait alone decides
        // when the black screen lifts.
        yield return StartCoroutine(WaitForRealTime(5f));

		GetComponent<ResetScrollRect>().Reset();
		blackScreen.SetActive(false);
	}

	IEnumerator LoadingScreenCloseShop(){
		loadingScreen.SetActive(true);
		shopPanel.transform.localScale = Vector3.zero;
		yield return StartCoroutine(WaitForRealTime(1.5f));
		loadingScreen.SetActive(false);

		AdsMaster.instance.ShowBanner();

		Time.timeScale = 1;
	}

	public static IEnumerator WaitForRealTime(float delay)
	{
		while(true)
		{
			// The deadline comes from the unscaled clock, so a 1.5-second wait started at 10.0
			// seconds ends at 11.5 seconds whatever timeScale is.
			float pauseEndTime = Time.realtimeSinceStartup + delay;
			while(Time.realtimeSinceStartup < pauseEndTime)
			{
				yield return 0;
			}
			break;
		}
	}
}
