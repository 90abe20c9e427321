/*
 * Base for settings components, each supplying an ApplySettings method callers can invoke.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class SettingsBehaviour : MonoBehaviour {
    public abstract void ApplySettings();
}
