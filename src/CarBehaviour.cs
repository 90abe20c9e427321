using UnityEngine;

/// <summary>
/// Marks the root of a drivable car.
/// </summary>
public class CarBehaviour : MonoBehaviour
{
}
