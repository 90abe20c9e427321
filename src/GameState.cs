/*
 * Snapshot of player preferences (default car, nickname, charity bonus, camera mode) that
 * round-trips through JSON. Serialize builds an instance whose private constructor copies the
 * current PlayerPrefs values. Deserialize parses JSON into fields, and Save writes those fields
 * back to PlayerPrefs.
 */
using UnityEngine;

public class GameState
{
	public string defaultCar;
	public string nickname;
    
	public string camera;

	public float charityBonus;

	private GameState()
	{
		defaultCar = DefaultCar;
		nickname = Nickname;
        charityBonus = CharityBonus;
        camera = CameraMode;
	}

    public static string DefaultCar
    {
        // No default is given, so an unset car reads as an empty string; MenuCarManager checks for
        // this case.
        get { return PlayerPrefs.GetString("player_car"); }
        set { PlayerPrefs.SetString("player_car", value); }
    }

    public static string Nickname
    {
        get { return PlayerPrefs.GetString("player_nickname", "Player"); }
        set { PlayerPrefs.SetString("player_nickname", value); }
    }

    public static float CharityBonus
    {
        // The key is the decimal text of the name's hash code, so reads find the value only if
        // GetHashCode returns the same number as when it was written.
        get { return PlayerPrefs.GetFloat("charity_bonus".GetHashCode().ToString(), 0); }
        set { PlayerPrefs.SetFloat("charity_bonus".GetHashCode().ToString(), value); }
    }

    public static string CameraMode
    {
        // An unset camera mode reads as null.
        get { return PlayerPrefs.GetString("camera_mode".GetHashCode().ToString(), null); }
        set { PlayerPrefs.SetString("camera_mode".GetHashCode().ToString(), value); }
    }

    public void Save()
	{
		DefaultCar = defaultCar;
		Nickname = nickname;
        CharityBonus = charityBonus;
        CameraMode = camera;
    }

	public static string Serialize()
	{
		return JsonUtility.ToJson(new GameState());
	}

	public static GameState Deserialize(string json)
	{
		return JsonUtility.FromJson<GameState>(json);
	}
}
