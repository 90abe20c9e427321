/// <summary>
/// Picking it up does nothing itself; GameController answers the pickup event by giving the car its
/// siren.
/// </summary>
public class PoliceBlinkerPickup : WorldPickupItem
{
    public override void OnPickup()
    {
    }
}
