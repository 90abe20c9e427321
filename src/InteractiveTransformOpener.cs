/*
 * Opens every listed InteractiveTransform when a collider whose layer is in mask enters the
 * trigger, and closes them when such a collider exits. Each entry is toggled through Interact only
 * when its IsOpened state differs from the wanted one, so repeated enter or exit events do not
 * flip it back.
 */
using UnityEngine;

public class InteractiveTransformOpener : ColliderTrigger
{
    public InteractiveTransform[] transforms = new InteractiveTransform[0];

    [Space] public LayerMask mask = 0;

    protected override void OnTriggerEnter(Collider c)
    {
        base.OnTriggerEnter(c);

        if (Utilities.IsMaskContainsLayer(mask, c.gameObject.layer))
        {
            foreach (var transform in transforms)
            {
                if (!transform.IsOpened)
                {
                    transform.Interact();
                }
            }
        }
    }

    /// <summary>
    /// No count of colliders is kept, so any matching exit closes everything even if another
    /// matching collider is still inside.
    /// </summary>
    protected override void OnTriggerExit(Collider c)
    {
        base.OnTriggerExit(c);

        if (Utilities.IsMaskContainsLayer(mask, c.gameObject.layer))
        {
            foreach (var transform in transforms)
            {
                if (transform.IsOpened)
                {
                    transform.Interact();
                }
            }
        }
    }
}
