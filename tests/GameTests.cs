/*
 * Drives the example scene through the simulated engine and checks ads, the shop, scene loading
 * and car spawning against the logged output and saved prefs. Before every test, the constructor
 * captures the console, wipes prefs, resets the time scale and Unity Ads, and loads NewYork. The
 * engine, prefs and Console are static, so tests running in parallel would disturb each other, and
 * parallel runs are disabled.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly StringWriter screen = new();

    public GameTests()
    {
        Console.SetOut(screen);
        // This also deletes the prefs file, so saves from earlier tests don't carry over.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        // This flag is static and survives across tests, so it is reset here and each test starts
        // with Unity Ads uninitialized.
        Advertisement.isInitialized = false;
        Engine.BuildScene = Scene.Build;
        Load("NewYork");
    }

    static void Load(string level)
    {
        Application.LoadLevelAsync(level);
        Engine.RunUntilIdle();
    }

    static void Send(string target, string method, string value = null)
    {
        GameObject.Find(target).SendMessage(method, value);
        Engine.RunUntilIdle();
    }

    /// <summary>
    /// Runs frames whether or not the engine is idle and returns the elapsed unscaled seconds in
    /// steps of 1/60 s. It never returns if the condition stays false.
    /// </summary>
    static float SecondsUntil(Func<bool> condition)
    {
        float start = Time.realtimeSinceStartup;
        while (!condition()) Engine.Frame();
        return Time.realtimeSinceStartup - start;
    }

    /// <summary>
    /// Split gives one more piece than there are matches: "x a x" split on "x" gives three pieces,
    /// a count of 2.
    /// </summary>
    int Count(string text) => screen.ToString().Split(text).Length - 1;

    static T UI<T>() => GameObject.Find("UI").GetComponent<T>();

    [Fact]
    public void SceneStartCoversAsksForAnAdAndFadesAfterFiveSeconds()
    {
        Application.LoadLevelAsync("NewYork");
        SecondsUntil(() => FadeManager.instance.BlackScreen.activeSelf);
        Assert.InRange(SecondsUntil(() => !FadeManager.instance.BlackScreen.activeSelf), 5f, 5.6f);
        // Expects two requests, one per scene start, counting the constructor's load.
        Assert.Equal(2, Count("AppLovin interstitial asked for"));

        Application.LoadLevelAsync("NewYork");
        // One Frame builds the scene, so when dontFade is set the new components have had Awake
        // but not Start. The count stays at the two earlier showings.
        Engine.Frame();
        FadeManager.instance.dontFade = true;
        Engine.RunUntilIdle();
        Assert.Equal(2, Count("BlackScreen shown"));
    }

    [Fact]
    public void LoadNewSceneGoesBackFromTheGarageElseToThePresetSavedOrDefaultLevel()
    {
        void LoadNew(string preset, string expected)
        {
            UI<LoadScene>().sceneToLoad = preset;
            Send("UI", "LoadNewScene");
            Assert.Equal(expected, Application.loadedLevelName);
        }
        Load("Garage");
        PlayerPrefs.SetString("LastLoadedScene", "Tokyo");
        // From the Garage, the saved LastLoadedScene wins over the preset, and the Garage is then
        // saved in that key.
        LoadNew("Paris", "Tokyo");
        Assert.Equal("Garage", PlayerPrefs.GetString("LastLoadedScene"));
        PlayerPrefs.SetString("LevelToLoad", "Rome");
        // Outside the Garage, the preset wins, then the saved LevelToLoad, then NewYork.
        LoadNew("Paris", "Paris");
        LoadNew(null, "Rome");
        PlayerPrefs.DeleteAll();
        LoadNew(null, "NewYork");
    }

    [Fact]
    public void ShowAdPausesForTheLoadingAndBlackScreensThenShowsTheBannerThatHideBannerHides()
    {
        UI<AdsAgent>().ShowAd();
        // The range allows for 1/60 s frames, up to three frames past 1.5 s.
        Assert.InRange(SecondsUntil(() => UI<AdsAgent>().blackScreen.activeSelf), 1.5f, 1.55f);
        Assert.InRange(SecondsUntil(() => Time.timeScale == 1), 5f, 5.05f);
        Assert.Equal(2, Count("AppLovin interstitial asked for"));
        Assert.True(AdmobAd.Instance().bannerShown);
        Send("UI", "HideBanner");
        Assert.False(AdmobAd.Instance().bannerShown);
    }

    [Fact]
    public void UnityAdsIsInitializedOnceAndDoubleCashRewardDoublesCashOnlyAfterAWatchedVideo()
    {
        Load("Garage");
        // The newline makes the match end at the id. One initialization is expected across the
        // constructor's scene start and the Garage's.
        Assert.Equal(1, Count("Unity Ads initialized: YOUR_ANDROID_GAME_ID\n"));
        PlayerPrefs.SetInt("cash", 150);
        Send("UI", "DoubleCashReward");
        // Uninitialized, Show reports Failed, so the second request leaves cash at 300, doubled
        // once from 150.
        Advertisement.isInitialized = false;
        Send("UI", "DoubleCashReward");
        Assert.Equal(300, PlayerPrefs.GetInt("cash"));
    }

    [Fact]
    public void ShopOpensWithAnAdAndLetsTimeRunOnlyAfterClosing()
    {
        Send("UI", "ShowShop");
        Assert.True(Time.timeScale == 0 && UI<ShopGameplay>().shopScrollRect.activeSelf);
        Assert.Equal(1, UI<ResetScrollRect>().scrollRect.verticalNormalizedPosition);
        UI<ShopGameplay>().CloseShop();
        Assert.InRange(SecondsUntil(() => Time.timeScale == 1), 1.5f, 1.55f);
        Assert.True(AdmobAd.Instance().bannerShown);
    }

    [Fact]
    public void AppLovinEventsShowFallBackToAdMobOrContinue()
    {
        int switched = 0, continued = 0;
        AdsHandler.Instance.onNetworkSwitched = () => switched++;
        AdsHandler.Instance.onContinue = () => continued++;
        void Receive(string ev) => Send("Ads", "onAppLovinEventReceived", ev);
        // Expected: one AppLovin show and two onContinue calls from these three events.
        Receive("LOADEDINTER");
        Receive("VIDEOSTOPPED");
        Receive("CLICKED");
        Assert.Equal(1, Count("AppLovin interstitial shown"));
        Assert.Equal(2, continued);

        Receive("LOADFAILED");
        // Counts cover the whole log since the constructor, including its scene start.
        Assert.Equal(2, Count("AdMob interstitial shown"));
        AdsHandler.Instance.AdmobAdsPreloaded = true;
        Receive("LOADFAILED");
        Assert.Equal(2, Count("AdMob interstitial loaded"));
        Assert.Equal(2, switched);
    }

    [Fact]
    public void SpawnPlayerCarSpawnsTheSavedCarWithItsPaintAndRims()
    {
        // The constructor's scene spawned Car0, the default with fresh prefs, as a clone.
        var stats = GameObject.Find("Car0(Clone)").GetComponent<CarStats>();
        Assert.Equal(1, PlayerPrefs.GetInt("vehiclePaint0-3"));
        Assert.Equal("Car0 paint 3", stats.mesh.material.name);
        Assert.Equal("Car0 rim 0", stats.rims[0].GetComponent<MeshFilter>().mesh.name);

        foreach (string key in new[] { "currentVehicle", "vehicleRims1", "vehicleRimPaint1" }) PlayerPrefs.SetInt(key, 1);
        PlayerPrefs.SetInt("vehiclePaint1", 2);
        // Prefs survive the reload, so the new scene spawns Car1 with the saved choices.
        Load("NewYork");
        var car = GameObject.Find("Car1(Clone)");
        stats = car.GetComponent<CarStats>();
        Transform spawner = GameObject.Find("PlayerSpawn").transform;
        Assert.Equal(spawner.position, car.transform.position);
        Assert.Equal(spawner.rotation, car.transform.rotation);
        Assert.True(stats.playerCar && stats.cantDespawn && car.GetComponent<CarHealth>().health == 100f);
        Assert.Equal("Car1 paint 2", stats.mesh.material.name);
        // rims still point at the template's rim objects, whose mesh and material the spawn
        // changed.
        Assert.Equal("Rim model 1", stats.rims[1].GetComponent<MeshFilter>().mesh.name);
        Assert.Equal("Rim1 paint 1", stats.rims[1].GetComponent<Renderer>().material.name);
    }
}
