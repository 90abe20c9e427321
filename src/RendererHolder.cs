using UnityEngine;

/// <summary>
/// A renderer on this object that tuning paints, and the index of the material it paints.
/// </summary>
[RequireComponent(typeof(Renderer))]
public class RendererHolder : MonoBehaviour
{
    public int material;

    public Renderer Renderer
    {
        get
        {
            return GetComponent<Renderer>();
        }
    }
}
