using UnityEngine;

/// <summary>
/// Tells which CarState a car model was made from.
/// </summary>
public class CarStateHolder : MonoBehaviour
{
    public CarState state;
}
