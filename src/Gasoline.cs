using UnityEngine;

/// <summary>
/// A car's fuel from 0 (empty) to 1 (full), spent while the car drives and this is enabled.
/// </summary>
[RequireComponent(typeof(RCC_CarControllerV3))]
public class Gasoline : MonoBehaviour
{
    [Range(0, 1)]
    public float gasoline = 1f;
    /// <summary>
    /// Share of a full tank spent per kilometre.
    /// </summary>
    public float consumption = 0.01f;

    private RCC_CarControllerV3 car;

    private void Awake()
    {
        car = GetComponent<RCC_CarControllerV3>();
    }

    private void Update()
    {
        // Speed is in km/h, so speed × seconds / 3600 is the distance in kilometres.
        gasoline = Mathf.Clamp01(gasoline - car.speed * Time.deltaTime / 3600f * consumption);
    }
}
