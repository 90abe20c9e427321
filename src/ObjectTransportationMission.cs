/*
 * Finishes the mission with success once every child transportable is captured during a run. Awake
 * collects the children, including inactive ones. Each capture counts only once and hides the
 * object. Reset clears the captured list and shows every object again.
 */
using System.Collections.Generic;

/// <summary>
/// Finishes once every TransportableObject under it has been captured while it runs.
/// </summary>
public class ObjectTransportationMission : Mission
{
    private TransportableObject[] objects = new TransportableObject[0];
    private readonly List<TransportableObject> captured = new List<TransportableObject>();

    protected override void Awake()
    {
        base.Awake();
        objects = GetComponentsInChildren<TransportableObject>(true);
    }

    public void OnObjectCaptured(TransportableObject transportable)
    {
        if (!Started || Finished || captured.Contains(transportable))
            return;

        captured.Add(transportable);
        transportable.gameObject.SetActive(false);

        // With no children the mission never finishes here, because this check runs only after a
        // capture.
        if (captured.Count == objects.Length)
            FinishMission(true);
    }

    protected override void OnMissionReset()
    {
        captured.Clear();
        foreach (TransportableObject transportable in objects)
            transportable.gameObject.SetActive(true);
    }

    protected override void OnMissionDisable()
    {
    }

    protected override void OnReward()
    {
    }
}
