using UnityEngine;

/// <summary>
/// PlayerPrefs holds no long, so a long is kept under its key as decimal text.
/// </summary>
public static class ExtendedPrefs
{
    public static long GetLong(string key, long defaultValue = 0)
    {
        return long.TryParse(PlayerPrefs.GetString(key, null), out long value) ? value : defaultValue;
    }

    public static void SetLong(string key, long value)
    {
        PlayerPrefs.SetString(key, value.ToString());
    }
}
