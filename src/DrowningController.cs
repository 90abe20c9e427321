/*
 * Counts how long a collider on a masked layer has stayed inside this trigger, and reports each
 * entry and exit through a static event that carries this controller. Entering or leaving resets
 * the timer to zero. Update adds frame time only while inside, so DrowningProgress climbs from 0
 * to 1 over drowningTime seconds.
 */
using UnityEngine;

/// <summary>
/// Water: the player (a collider on a layer in mask) drowns while inside it and is drowned after
/// drowningTime seconds.
/// </summary>
public class DrowningController : ColliderTrigger
{
    public delegate void DrowningDelegate(bool isDrowning, DrowningController controller);
    public static event DrowningDelegate onPlayerDrowningStateChanged;

    public LayerMask mask;
    public float drowningTime = 10f;

    private bool isDrowning;

    public float DrowningTimer { get; private set; }

    public float DrowningProgress
    {
        // With drowningTime 10 and 4 seconds inside, progress is 0.4; clamping holds it at 1 after
        // 10 seconds.
        get { return Mathf.Clamp01(DrowningTimer / drowningTime); }
    }

    public bool IsPlayerDrowned
    {
        get { return DrowningTimer >= drowningTime; }
    }

    protected override void OnTriggerEnter(Collider c)
    {
        base.OnTriggerEnter(c);
        if (Utilities.IsMaskContainsLayer(mask, c.gameObject.layer))
            SetDrowning(true);
    }

    protected override void OnTriggerExit(Collider c)
    {
        base.OnTriggerExit(c);
        if (Utilities.IsMaskContainsLayer(mask, c.gameObject.layer))
            SetDrowning(false);
    }

    private void SetDrowning(bool drowning)
    {
        isDrowning = drowning;
        // Zeroing on both entry and exit makes each new entry restart the count.
        DrowningTimer = 0f;
        if (onPlayerDrowningStateChanged != null)
            onPlayerDrowningStateChanged(drowning, this);
    }

    private void Update()
    {
        if (isDrowning)
            DrowningTimer += Time.deltaTime;
    }
}
