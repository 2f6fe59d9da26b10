// Stand-in for Unity Ads, which reaches no ad server: once initialized, a video is watched to the end.
using System;

namespace UnityEngine.Advertisements;

public enum ShowResult { Failed, Finished }

public static class Advertisement
{
    public static bool isSupported => true;
    public static bool isInitialized;

    public static void Initialize(string gameId, bool testMode)
    {
        isInitialized = true;
        Debug.Log("Unity Ads initialized: " + gameId);
    }

    public static void Show(string placementId, Action<ShowResult> callback)
    {
        ShowResult result = isInitialized ? ShowResult.Finished : ShowResult.Failed;
        Debug.Log("Unity Ads " + placementId + ": " + result);
        callback(result);
    }
}
