using UnityEngine;
using UnityEngine.UI;

public class ControlsTypeSettings : SettingsBehaviour {
    /// <summary> Control scheme that uses device accelerometer for car control.</summary>
    public const int ACCELEROMETER   = 0;
    /// <summary> Control scheme that uses buttons arrows on screen for car control.</summary>
    public const int ARROWS          = 1;
    /// <summary> Control scheme that uses steering widl on screen for car control.</summary>
    public const int STEERING_WHEEL  = 2;

    private Toggle[] toggles;
    
    /// <summary> Gets and sets current control scheme.</summary>
    public static int CurrentControlType {
        get {
            return PlayerPrefs.GetInt ("car_control_type", ARROWS);

        } set {
            PlayerPrefs.SetInt ("car_control_type", value);
        }
    }

    void Awake() {
        toggles = GetComponentsInChildren<Toggle>(true);
    }

    void OnEnable() {
        int currentType = CurrentControlType;
        // Selecting a toggle here runs before the listeners below are attached, so it does not
        // call SetControlType. The saved type is applied explicitly instead.
        toggles[Mathf.Clamp(currentType, 0, toggles.Length)].isOn = true;

        SetControlType(currentType);

        for (int i = 0; i < toggles.Length; i++) {
            int finalIndex = i;
            // Toggle index i selects control type i, so child toggles must be ordered to match
            // ACCELEROMETER, ARROWS and STEERING_WHEEL.
            toggles[i].onValueChanged.AddListener ((bool value) => {
                if (value) {
                    SetControlType(finalIndex);
                }
            });
        }
    }

    void OnDisable() {
        // Removing the listeners added in OnEnable keeps each re-enable from stacking duplicate
        // handlers.
        foreach (Toggle toggle in toggles) {
            toggle.onValueChanged.RemoveAllListeners();
        }
    }

    private void SetControlType(int type) {
        CurrentControlType = type;

        // Arrows is the case where both flags are false.
        RCC_Settings.Instance.useAccelerometerForSteering = (type == ACCELEROMETER);
        RCC_Settings.Instance.useSteeringWheelForSteering = (type == STEERING_WHEEL);
    }

    public override void ApplySettings() {
        SetControlType(CurrentControlType);
    }
}
