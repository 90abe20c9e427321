/*
 * Sets one material's emission colour to the sum of gradient colours, each sampled at the current
 * LightIntencity of a referenced light. Update starts from black, adds every config's colour, then
 * writes the total if the material index is valid.
 */
using UnityEngine;

[AddComponentMenu("BoneCracker Games/Realistic Car Controller/Light/Light Emission")]
public class RCC_LightEmission : MonoBehaviour
{

    public int material;

    new private Renderer renderer;
    private RCC_CarControllerV3 carController;
    private Color emissionColor;

    [Header("Light config")]
    public LightConfig[] lightConfigs = new LightConfig[0];

    [System.Serializable]
    public class LightConfig
    {
        public RCC_LightBase sharedLight;
        public Gradient color = new Gradient();
    }

    void Awake()
    {
        renderer = GetComponent<Renderer>();
        carController = GetComponentInParent<RCC_CarControllerV3>();
    }

    void Update()
    {
        // Resetting emission color.
        emissionColor = Color.black;

        // Processing all configs..
        foreach (LightConfig config in lightConfigs)
            ProcessConfig(config);

        // Changing emission color.
        if (renderer.materials.Length > material && material >= 0)
            renderer.materials[material].SetColor("_EmissionColor", emissionColor);
    }

    private void ProcessConfig(LightConfig config)
    {
        // Colours add per channel, so two configs each giving (0.5, 0, 0) light the material at
        // (1, 0, 0).
        emissionColor += config.color.Evaluate(config.sharedLight.LightIntencity);
    }

}
