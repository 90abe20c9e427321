/*
 * Eases the Light and LensFlare components under this object, plus chosen renderer materials,
 * toward the level the base class picks each frame. Awake collects the children once, and Update
 * in the base calls Lighting.
 */
using UnityEngine;

[AddComponentMenu("BoneCracker Games/Realistic Car Controller/Light/Light")]
public class RCC_Light : RCC_LightBase
{

    [Header("Light generic")]
    public float inertia = 5f;

    [Space]
    [Range(0f, 8f)]
    public float maxLightIntencity = 1f;
    [Range(0f, 8f)]
    public float maxFlareBrightness = 1f;

    [Space]
    public EmissiveRenderer[] emitRenderers = new EmissiveRenderer[0];

    private LensFlare[] flares = new LensFlare[0];
    private Light[] lights = new Light[0];

    protected override void Awake()
    {
        base.Awake();

        flares = GetComponentsInChildren<LensFlare>();
        lights = GetComponentsInChildren<Light>();
    }

    private void Start()
    {

    }

    public override void Lighting(float intencityDot)
    {

        // Flares enablind / disabling based on inoput value.
        foreach (LensFlare flare in flares)
        {
            // Each frame closes deltaTime * inertia of the gap: at 0.02 s and inertia 5 that is
            // 0.1, so brightness goes 0, 0.1, 0.19 toward a target of 1; Lerp clamps the fraction
            // at 1.
            flare.brightness = Mathf.Lerp(flare.brightness, intencityDot * maxFlareBrightness, Time.deltaTime * inertia);
        }

        // Lights enablind / disabling based on inoput value.
        foreach (Light light in lights)
        {
            light.intensity = Mathf.Lerp(light.intensity, intencityDot * maxLightIntencity, Time.deltaTime * inertia);
        }

        // Changing emission colors based on input value.
        foreach (EmissiveRenderer config in emitRenderers)
        {
            // Entries whose material index is outside the renderer's materials are skipped.
            if (config.renderer.materials.Length > config.material && config.material >= 0)
            {
                config.renderer.materials[config.material].SetColor("_EmissionColor", config.color.Evaluate(intencityDot));
            }
        }

    }

    /// <summary>
    /// The gradient is sampled at the level, from its start at 0 to its end at 1.
    /// </summary>
    [System.Serializable]
    public class EmissiveRenderer
    {
        public Renderer renderer;
        public int material;
        public Gradient color = new Gradient();
    }

}
