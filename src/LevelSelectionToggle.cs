/*
 * Reports its level and online flag to the parent LevelSelection whenever its Toggle turns on;
 * turning it off reports nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Toggle))]
public class LevelSelectionToggle : MonoBehaviour{
	public int level;
	public bool online;

	private LevelSelection selection;

	void Awake () {
		GetComponent<Toggle> ().onValueChanged.AddListener (OnValueChanged);
		selection = GetComponentInParent<LevelSelection> ();
	}

	void OnValueChanged (bool value) {
		if (value) {
			selection.OnLevelSelected (level,online);
		}
	}
}
