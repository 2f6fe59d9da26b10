/*
 * Covers each scene start with a black screen that fades out, and fades a loading screen in before
 * switching scenes. Awake publishes the component through the static instance, Start begins the
 * fade-out unless dontFade is set, and other code can run FadeIn as a coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FadeManager : MonoBehaviour {
    public static FadeManager instance;
    public GameObject LoadingScreen;
    public GameObject BlackScreen;
    public bool dontFade;

    private void Awake() {

        instance = this;
    }
    // Use this for initialization
    void Start () {
        if (!dontFade)
        StartCoroutine(FadeOut());
	}

    public IEnumerator FadeIn(string scene, float waitSeconds = 0f)
    {
        yield return new WaitForSeconds(waitSeconds);
        CanvasGroup target = LoadingScreen.GetComponent<CanvasGroup>();
        target.alpha = 0f;

        target.gameObject.SetActive(true);
        // Speed is taken from one frame and kept fixed: at 60 fps about 0.0167 / 0.3 ≈ 0.056 alpha
        // per frame, so about 18 frames, roughly 0.3 seconds.
        float speed = Time.unscaledDeltaTime / 0.3f;
        while (target.alpha <= 0.99f)
        {
            target.alpha += speed;
            yield return null;
        }

        // Time scale carries over into the next scene, so it is reset to normal before loading.
        Time.timeScale = 1f;
        target.alpha = 1f;

        Application.LoadLevelAsync(scene);
    }

    IEnumerator FadeOut()
    {
        CanvasGroup target = BlackScreen.GetComponent<CanvasGroup>();
        target.gameObject.SetActive(true);
        target.alpha = 1f;
        yield return null;
        StartCoroutine(AdsMaster.instance.ShowAdvertisement());
        yield return null;
        float speed = Time.unscaledDeltaTime / 0.3f;
        // This wait runs on scaled time.
        yield return new WaitForSeconds(5);
        while (target.alpha >= 0.01f)
        {
            target.alpha -= speed;
            yield return new WaitForEndOfFrame();
        }
        target.gameObject.SetActive(false);
        // Alpha goes back to 1 while the screen is hidden.
        target.alpha = 1f;
        yield return new WaitForEndOfFrame();
    }

}
