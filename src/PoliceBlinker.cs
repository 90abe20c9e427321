using UnityEngine;

/// <summary>
/// Blinks its lights while enabled, on for the first half of each period; they are dark while it is
/// disabled.
/// </summary>
public class PoliceBlinker : MonoBehaviour
{
    public float period = 0.5f;

    private Light[] lights = new Light[0];
    private float timer;

    private void Awake()
    {
        lights = GetComponentsInChildren<Light>(true);
    }

    private void OnDisable()
    {
        SetLights(0f);
    }

    private void Update()
    {
        timer = (timer + Time.deltaTime) % period;
        SetLights(timer < period / 2 ? 1f : 0f);
    }

    private void SetLights(float intensity)
    {
        foreach (Light light in lights)
            light.intensity = intensity;
    }
}
