using System.Collections;
using UnityEngine;

/// <summary>
/// A door, hood or trunk that takes interactionTime to open or close; onInteractionStateChanged
/// reports true when a move starts and false when it ends.
/// </summary>
public class InteractiveCarPart : InteractiveTransform
{
    public delegate void InteractionDelegate(bool isOnInteraction);
    public event InteractionDelegate onInteractionStateChanged;

    public float interactionTime = 0.5f;

    public bool IsOnInteraction { get; private set; }

    public override void StartInteraction()
    {
        if (!IsOnInteraction)
            StartCoroutine(InteractionCoroutine());
    }

    private IEnumerator InteractionCoroutine()
    {
        SetInteraction(true);
        yield return new WaitForSeconds(interactionTime);
        Interact();
        SetInteraction(false);
    }

    private void SetInteraction(bool isOnInteraction)
    {
        IsOnInteraction = isOnInteraction;
        if (onInteractionStateChanged != null)
            onInteractionStateChanged(isOnInteraction);
    }
}
