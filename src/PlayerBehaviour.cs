using UnityEngine;

/// <summary>
/// The player's driving input on the car camera; while it is disabled the car cannot be driven.
/// </summary>
public class PlayerBehaviour : MonoBehaviour
{
}
