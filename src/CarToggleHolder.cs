using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A garage car toggle with the checkmark shown on the player's default car.
/// </summary>
public class CarToggleHolder : MonoBehaviour
{
    public Toggle toggle;
    public GUIGroup defaultCarCheckmark;
}
