/*
 * A money pickup variant whose OnPickup override does nothing.
 */
using UnityEngine;

public class MoneyPickupOnlineItem : MoneyPickup
{
    public override void OnPickup()
    {
    }
}
