using UnityEngine;

/// <summary>
/// Tells the mission above it when the player (a collider on a layer in mask) enters or leaves it.
/// </summary>
public class MissionTrigger : ColliderTrigger
{
    public enum Type
    {
        TASK_START,
        TASK_END
    }

    public Type type;
    public LayerMask mask;

    private Mission mission;

    protected override void Awake()
    {
        base.Awake();
        mission = GetComponentInParent<Mission>();
    }

    protected override void OnTriggerEnter(Collider c)
    {
        base.OnTriggerEnter(c);
        if (Utilities.IsMaskContainsLayer(mask, c.gameObject.layer))
            mission.OnPlayerInMissionTrigger(type, true);
    }

    protected override void OnTriggerExit(Collider c)
    {
        base.OnTriggerExit(c);
        if (Utilities.IsMaskContainsLayer(mask, c.gameObject.layer))
            mission.OnPlayerInMissionTrigger(type, false);
    }
}
