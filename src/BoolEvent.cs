/*
 * Serializable bool UnityEvent, so listeners can be wired in the inspector.
 */
using UnityEngine.Events;

[System.Serializable]
public class BoolEvent : UnityEvent<bool>
{
}
