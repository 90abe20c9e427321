using UnityEngine;

/// <summary>
/// The player's money, kept in PlayerPrefs.
/// </summary>
public class Money : MonoBehaviour
{
    public static int Balance
    {
        get { return PlayerPrefs.GetInt("player_money", 0); }
        private set { PlayerPrefs.SetInt("player_money", value); }
    }

    public void AddMoney(int amount)
    {
        Balance += amount;
    }
}
