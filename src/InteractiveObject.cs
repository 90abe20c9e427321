using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Something the player can interact with; onInteract fires on each interaction.
/// </summary>
public abstract class InteractiveObject : MonoBehaviour
{
    public UnityEvent onInteract = new UnityEvent();

    /// <summary>
    /// Subclasses whose interaction takes time override this and call Interact when it is done.
    /// </summary>
    public virtual void StartInteraction()
    {
        Interact();
    }

    public virtual void Interact()
    {
        onInteract.Invoke();
    }

    public abstract bool IsAvailable();
}
