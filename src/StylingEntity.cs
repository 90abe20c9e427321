/*
 * Marks an object with one of the Type values below.
 */
using UnityEngine;

public class StylingEntity : MonoBehaviour
{
    public Type type;

    [System.Serializable]
    public enum Type
    {
        SPOILER,
        FRONT_BAMPER,
        REAR_BAMPER,
        UBKA,
        TUBE
    }
}
