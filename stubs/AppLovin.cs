// Stand-in for the AppLovin SDK, which reaches no ad server; it answers its listener by SendMessage.
using UnityEngine;

public static class AppLovin
{
    static string listener;

    public static void SetSdkKey(string key) { }

    public static void SetUnityAdListener(string gameObjectName) => listener = gameObjectName;

    public static void PreloadInterstitial()
    {
        Debug.Log("AppLovin interstitial asked for: no ad server");
        Answer("LOADFAILED");
    }

    public static void ShowInterstitial()
    {
        Debug.Log("AppLovin interstitial shown");
        Answer("HIDDENINTER");
    }

    static void Answer(string ev) => GameObject.Find(listener)?.SendMessage("onAppLovinEventReceived", ev);
}
