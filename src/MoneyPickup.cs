using UnityEngine;

/// <summary>
/// Pays its money into the player's Money when picked up.
/// </summary>
public class MoneyPickup : WorldPickupItem
{
    [Header("Money")]
    public int money = 100;

    public override void OnPickup()
    {
        Money wallet = FindObjectOfType<Money>();
        if (wallet)
            wallet.AddMoney(money);
    }
}
