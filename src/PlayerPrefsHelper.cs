/*
 * Stores a bool as PlayerPrefs int 1 or 0, and reads ints back.
 */
using UnityEngine;

public static class PlayerPrefsHelper
{
    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    public static int GetInt(string key)
    {
        return PlayerPrefs.GetInt(key);
    }
}
