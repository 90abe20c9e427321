/*
 * Applies the same easing of child lights, flares and emissive materials as the plain light, and
 * adds a click sound for indicators. For Indicator lights only, Start reuses or creates an
 * indicator AudioSource on the car. Lighting plays its clip when a blink cycle restarts and this
 * light's side matches the active signal.
 */
using UnityEngine;

public class RCC_LightGeneric : RCC_LightBase
{
    private AudioSource indicatorSound;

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

    void Start()
    {

        if (lightType == RCC_LightType.Indicator)
        {

            // An existing source at this path under the car is reused; otherwise a new one is
            // created with Settings.indicatorClip.
            if (!carController.transform.Find("All Audio Sources/Indicator Sound AudioSource"))
                indicatorSound = RCC_CreateAudioSource.NewAudioSource(carController.gameObject, "Indicator Sound AudioSource", 1f, 3f, 1f, Settings.indicatorClip, false, false, false);
            else
                indicatorSound = carController.transform.Find("All Audio Sources/Indicator Sound AudioSource").GetComponent<AudioSource>();

        }

    }

    public override void Lighting(float intencityDot)
    {

        // Flares enablind / disabling based on inoput value.
        foreach (LensFlare flare in flares)
        {
            // Each frame closes deltaTime * inertia of the gap; a fraction of 1 or more reaches
            // the target at once.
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
            if (config.renderer.materials.Length > config.material && config.material >= 0)
            {
                config.renderer.materials[config.material].SetColor("_EmissionColor", config.color.Evaluate(intencityDot));
            }
        }

        // Checking the timer against deltaTime ties the click to the moment the base has just
        // reset indicatorTimer to 0, the start of an on phase.
        if (lightType == RCC_LightType.Indicator && carController.indicatorTimer < Time.deltaTime && carController.indicatorsOn != RCC_CarControllerV3.IndicatorsOn.Off)
        {

            // Unlike the base's dimming test, a light at local x = 0 clicks only for All; each
            // matching light plays its own one-shot.
            if (((transform.localPosition.x > 0f && carController.indicatorsOn == RCC_CarControllerV3.IndicatorsOn.Right) ||
                (transform.localPosition.x < 0f && carController.indicatorsOn == RCC_CarControllerV3.IndicatorsOn.Left) ||
                carController.indicatorsOn == RCC_CarControllerV3.IndicatorsOn.All))
                indicatorSound.PlayOneShot(indicatorSound.clip);

        }

    }

    [System.Serializable]
    public class EmissiveRenderer
    {
        public Renderer renderer;
        public int material;
        public Gradient color = new Gradient();
    }

}
