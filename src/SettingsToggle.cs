/*
 * Keeps a Toggle in sync with a 1-or-0 PlayerPrefs int keyed by prefsTag: Awake hooks a listener
 * that saves each change, enabling loads the saved state and disabling writes it back.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof (Toggle))]
public class SettingsToggle : SettingsBehaviour {
    public string prefsTag = "toggle";
    [Space]
    public bool enabledByDefault = false;

    private Toggle toggle;

    public bool Enabled {
        get {
            return PlayerPrefs.GetInt (prefsTag, enabledByDefault ? 1 : 0) == 1;
        }
        set {
            PlayerPrefs.SetInt (prefsTag, value ? 1 : 0);
        }
    }

    void Awake() {
        toggle = GetComponent<Toggle> ();
        toggle.onValueChanged.AddListener(OnValueChanged);
    }

    void OnValueChanged(bool value) {
        Enabled = value;
    }

    void OnEnable() {
        toggle.isOn = Enabled;
        // Invoking even when isOn did not change lets other listeners see the loaded state.
        toggle.onValueChanged.Invoke(toggle.isOn);
    }

    void Start() {
        toggle.onValueChanged.Invoke(toggle.isOn);
    }

    void OnDisable() {
        Enabled = toggle.isOn;
    }

    public override void ApplySettings() {
    }
}
