using UnityEngine;

public static class Utilities
{
    public static bool IsMaskContainsLayer(LayerMask mask, int layer)
    {
        return (mask.value & (1 << layer)) != 0;
    }
}
