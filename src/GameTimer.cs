/*
 * Records the UTC tick count of the first launch in PlayerPrefs and reports how many ticks have
 * passed since then. Whichever runs first, a FirstLaunchDate read or Awake, seeds the key with
 * Now. After that the stored value is reused.
 */
using UnityEngine;
using System;

public class GameTimer : MonoBehaviour
{
    /// <summary>
    /// Overwritten on each FirstLaunchDate read; the property always returns the stored or freshly
    /// seeded value, never this cache alone.
    /// </summary>
    private static long mFirstlaunchDate = 0;

    private static string PrefsTag
    {
        get
        {
            return "first_launch_date".GetHashCode().ToString();
        }
    }

    public static long TimeSinceFirstLaunch
    {
        get
        {
            // Result is in 100-nanosecond ticks: divide by 10,000,000 to get seconds.
            return Now - FirstLaunchDate;
        }
    }

    public static long Now
    {
        get
        {
            return System.DateTime.UtcNow.Ticks;
        }
    }

    public static long FirstLaunchDate
    {
        get
        {
            if (!PlayerPrefs.HasKey(PrefsTag))
            {
                ExtendedPrefs.SetLong(PrefsTag, Now);
                mFirstlaunchDate = Now;
            }
            else
            {
                mFirstlaunchDate = ExtendedPrefs.GetLong(PrefsTag);
            }
            return mFirstlaunchDate;
        }
    }

    private void Awake()
    {
        if (!PlayerPrefs.HasKey(PrefsTag))
        {
            ExtendedPrefs.SetLong(PrefsTag, Now);
        }
    }
}
