// Replacement for the PlayerPrefsFast plugin: bool arrays kept in PlayerPrefs, one string of 0/1
// per key, never null; Flush saves PlayerPrefs.
using UnityEngine;

public static class PlayerPrefsFast
{
    /// <summary>The saved array, or an empty one when the key was never written.</summary>
    public static bool[] GetBoolArray(string key)
    {
        string raw = PlayerPrefs.GetString(key, "");
        var result = new bool[raw.Length];
        for (int i = 0; i < raw.Length; i++) result[i] = raw[i] == '1';
        return result;
    }

    public static void SetBoolArray(string key, bool[] value)
    {
        var chars = new char[value == null ? 0 : value.Length];
        for (int i = 0; i < chars.Length; i++) chars[i] = value[i] ? '1' : '0';
        PlayerPrefs.SetString(key, new string(chars));
    }

    public static void Flush() => PlayerPrefs.Save();
}
