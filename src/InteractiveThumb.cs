using UnityEngine;

/// <summary>
/// The marker of an interactive object; with no object assigned it serves the nearest one above it.
/// </summary>
public class InteractiveThumb : MonoBehaviour
{
    public InteractiveObject interactiveObject;

    protected virtual void Awake()
    {
        if (!interactiveObject)
            interactiveObject = GetComponentInParent<InteractiveObject>();
    }

    public virtual void OnInteract()
    {
        if (interactiveObject && interactiveObject.IsAvailable())
            interactiveObject.StartInteraction();
    }
}
