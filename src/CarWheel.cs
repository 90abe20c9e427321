/*
 * Adds no members to MonoBehaviour, so it holds no data or behavior of its own.
 */
using UnityEngine;

public class CarWheel : MonoBehaviour
{
}
