using UnityEngine;

/// <summary>
/// Moves between its closed pose, where it starts, and its opened pose, that pose shifted by
/// openOffset and turned by openRotation; each interaction toggles it.
/// </summary>
public class InteractiveTransform : InteractiveObject
{
    public Vector3 openOffset;
    public Vector3 openRotation;

    private Vector3 closedPosition;
    private Quaternion closedRotation;

    public bool IsOpened { get; private set; }

    protected virtual void Awake()
    {
        closedPosition = transform.localPosition;
        closedRotation = transform.localRotation;
    }

    public override void Interact()
    {
        IsOpened = !IsOpened;
        transform.localPosition = IsOpened ? closedPosition + openOffset : closedPosition;
        transform.localRotation = IsOpened ? closedRotation * Quaternion.Euler(openRotation) : closedRotation;
        base.Interact();
    }

    public override bool IsAvailable()
    {
        return true;
    }
}
