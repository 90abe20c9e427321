/*
 * Links two sliders to aim and car sensitivity, storing each as a 0 to 1 fraction in PlayerPrefs
 * and turning it into a fixed range with Lerp when applied. Awake pushes the stored values into
 * FPSController and RCC_Settings and places the sliders before OnEnable attaches listeners, so
 * that placement triggers neither handler. Each slider change applies and saves the new value, and
 * ApplySettings reapplies the saved ones.
 */
using UnityEngine;
using UnityEngine.UI;

public class SentsivitySettings : SettingsBehaviour {
    private const float FPS_SENTS_MIN = 0.3f;
    private const float FPS_SENTS_MAX = 2f;
    
    private const float CAR_SENTS_MIN = 0.5f;
    private const float CAR_SENTS_MAX = 2.5f;
    private const float CAR_SENTS_DEF = 1.5f;

    private const float FPS_SENTS_DEF = 1f;

    public Slider fpsLook;
    public Slider carControls;

    private RCC_Settings settings;
    
    public static float FpsSentsivity {
        get {
            // The default is the default's fraction of the range, (1 − 0.3) / (2 − 0.3) ≈ 0.41,
            // which Lerp maps back to 1.
            return PlayerPrefs.GetFloat ("player_look_sentsivity", Mathf.InverseLerp(FPS_SENTS_MIN, FPS_SENTS_MAX, FPS_SENTS_DEF));
        }
        set {
            PlayerPrefs.SetFloat ("player_look_sentsivity", value);
        }
    }

    public static float CarSentsivity {
        get {
            // By default (1.5 − 0.5) / (2.5 − 0.5) = 0.5, which maps back to 1.5.
            return PlayerPrefs.GetFloat ("player_car_sentsivity", Mathf.InverseLerp(CAR_SENTS_MIN, CAR_SENTS_MAX, CAR_SENTS_DEF));
        }
        set {
            PlayerPrefs.SetFloat ("player_car_sentsivity", value);
        }
    }

    void Awake() {
        settings = RCC_Settings.Instance;

        FPSController.AimSenstivity = Mathf.Lerp (FPS_SENTS_MIN, FPS_SENTS_MAX, FpsSentsivity);
        settings.UIButtonSensitivity = settings.gyroSensitivity = Mathf.Lerp(CAR_SENTS_MIN, CAR_SENTS_MAX, CarSentsivity);

        // Only the sliders' normalized positions are read, so this 1 to 10 range leaves the stored
        // fractions unchanged.
        fpsLook.maxValue = carControls.maxValue = 10;
        fpsLook.minValue = carControls.minValue = 1;

        fpsLook.normalizedValue = FpsSentsivity;
        carControls.normalizedValue = CarSentsivity;
    }

    void OnEnable() {
        fpsLook.onValueChanged.AddListener (OnFpsSentsivityChanged);
        carControls.onValueChanged.AddListener (OnCarSentsivityChanged);
    }

    void OnDisable() {
        fpsLook.onValueChanged.RemoveListener (OnFpsSentsivityChanged);
        carControls.onValueChanged.RemoveListener (OnCarSentsivityChanged);
    }

    void OnFpsSentsivityChanged (float sentsivity) {
        FPSController.AimSenstivity = Mathf.Lerp (FPS_SENTS_MIN, FPS_SENTS_MAX, fpsLook.normalizedValue);
        FpsSentsivity = fpsLook.normalizedValue;
    }

    void OnCarSentsivityChanged(float sentsivity) {
        settings.UIButtonSensitivity = settings.gyroSensitivity = Mathf.Lerp(CAR_SENTS_MIN, CAR_SENTS_MAX, carControls.normalizedValue);
        CarSentsivity = carControls.normalizedValue;
    }

    public override void ApplySettings() {
        FPSController.AimSenstivity = Mathf.Lerp (FPS_SENTS_MIN, FPS_SENTS_MAX, FpsSentsivity);
        RCC_Settings.Instance.UIButtonSensitivity = RCC_Settings.Instance.gyroSensitivity = Mathf.Lerp(CAR_SENTS_MIN, CAR_SENTS_MAX, CarSentsivity);
    }
}
