/*
 * An interactive object that is always available; interacting reports it to the
 * ObjectTransportationMission found on it or a parent, and model defaults to its first child.
 */
using UnityEngine;
public class TransportableObject : InteractiveObject
{
    public Transform model;

    ObjectTransportationMission mission;

    private void Awake()
    {
        mission = GetComponentInParent<ObjectTransportationMission>();
        if (!model && transform.childCount > 0)
            model = transform.GetChild(0);
    }

    public override bool IsAvailable()
    {
        return true;
    }

    public override void Interact()
    {
        base.Interact();
        mission.OnObjectCaptured(this);
    }
}
