using UnityEngine;

/// <summary>
/// Game options, each read from the prefs key its SettingsToggle writes.
/// </summary>
public class GameSettings
{
    public const string DAMAGE_TAG = "damage_enabled";
    public const string MANUAL_TRANSMISSION_TAG = "manual_transmission";

    public static GameSettings Instance { get; } = new GameSettings();

    public bool DamageEnabled
    {
        get { return PlayerPrefs.GetInt(DAMAGE_TAG, 0) == 1; }
    }

    public bool ManualTransmission
    {
        get { return PlayerPrefs.GetInt(MANUAL_TRANSMISSION_TAG, 0) == 1; }
    }
}
