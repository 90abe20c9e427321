/*
 * Picks a light level each frame from the parent car controller's state and passes it to the
 * subclass's Lighting. Awake finds the controller and zeroes the level. Update switches on
 * lightType, stores the result in LightIntencity for other components to read, then calls
 * Lighting. Indicator lights also read and reset the controller's shared indicatorTimer.
 */
using UnityEngine;

public abstract class RCC_LightBase : MonoBehaviour
{

    /// <summary>
    /// Level a brake light shows while the engine runs and the brake is not pressed.
    /// </summary>
    protected const float RUNNING_LIGHT_INTENCITY = 0.4f;
    protected const float MAX_LIGHT_INTENCITY = 1f;

    [Header("Light base")]
    public RCC_LightType lightType;

    private RCC_Settings mSettingsInstance;
    protected RCC_CarControllerV3 carController;

    public float LightIntencity
    {
        get;
        set;
    }

    protected RCC_Settings Settings
    {
        get
        {
            // Fetched from RCC_Settings.Instance on first use, then cached.
            if (mSettingsInstance == null)
                mSettingsInstance = RCC_Settings.Instance;
            return mSettingsInstance;
        }
    }

    protected virtual void Awake()
    {
        // Update reads this controller every frame, so the light must sit under an
        // RCC_CarControllerV3.
        carController = GetComponentInParent<RCC_CarControllerV3>();
        LightIntencity = 0f;
    }

    void Update()
    {

        switch (lightType)
        {
            case RCC_LightType.HeadLight:
                if (carController.lowBeamHeadLightsOn || carController.highBeamHeadLightsOn)
                    LightIntencity = MAX_LIGHT_INTENCITY;
                else
                    LightIntencity = 0f;
                break;
            case RCC_LightType.BrakeLight:
                // Above 0.1 brake input the light is full; otherwise it is 0.4 with the engine
                // running and 0 without.
                if (carController._brakeInput > 0.1f)
                {
                    LightIntencity = MAX_LIGHT_INTENCITY;
                }
                else if (carController.engineRunning)
                {
                    LightIntencity = RUNNING_LIGHT_INTENCITY;
                }
                else
                {
                    LightIntencity = 0f;
                }
                break;
            case RCC_LightType.ReverseLight:
                LightIntencity = carController.direction == -1 ? MAX_LIGHT_INTENCITY : 0f;
                break;
            case RCC_LightType.Indicator:
                Indicators();
                break;
        }

        Lighting(LightIntencity);

    }

    public abstract void Lighting(float intencityDot);

    /// <summary>
    /// While indicatorTimer is below 0.5 the light is on (1), and from 0.5 it is off. At 1 or more
    /// the timer is reset to 0 to start the next cycle.
    /// </summary>
    void Indicators()
    {

        switch (carController.indicatorsOn)
        {

            case RCC_CarControllerV3.IndicatorsOn.Left:
                // Lights with positive local x count as right-side and stay dark for Left; a light
                // at x = 0 blinks for either side.
                if (transform.localPosition.x > 0f)
                {
                    LightIntencity = 0f;
                    break;
                }

                LightIntencity = carController.indicatorTimer >= 0.5f ? 0f : 1f;

                if (carController.indicatorTimer >= 1f)
                    carController.indicatorTimer = 0f;

                break;

            case RCC_CarControllerV3.IndicatorsOn.Right:
                if (transform.localPosition.x < 0f)
                {
                    LightIntencity = 0f;
                    break;
                }

                LightIntencity = carController.indicatorTimer >= 0.5f ? 0f : 1f;

                if (carController.indicatorTimer >= 1f)
                    carController.indicatorTimer = 0f;

                break;
            case RCC_CarControllerV3.IndicatorsOn.All:

                LightIntencity = carController.indicatorTimer >= 0.5f ? 0f : 1f;

                if (carController.indicatorTimer >= 1f)
                    carController.indicatorTimer = 0f;

                break;

            case RCC_CarControllerV3.IndicatorsOn.Off:

                LightIntencity = 0f;
                // Clearing the timer makes the next signal begin in its on half.
                carController.indicatorTimer = 0f;
                break;

        }

    }

}
