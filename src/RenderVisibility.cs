using UnityEngine;

/// <summary>
/// Reports when the renderer on this object comes into view or goes out of it.
/// </summary>
[RequireComponent(typeof(Renderer))]
public class RenderVisibility : MonoBehaviour
{
    public delegate void VisibilityDelegate(bool isVisible);
    public event VisibilityDelegate onVisibilityChanged;

    private void OnBecameVisible()
    {
        if (onVisibilityChanged != null)
            onVisibilityChanged(true);
    }

    private void OnBecameInvisible()
    {
        if (onVisibilityChanged != null)
            onVisibilityChanged(false);
    }
}
