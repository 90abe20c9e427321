/*
 * When enabled, fills the Text with the localized format for formatId and inserts arg at {0}.
 */
using UnityEngine;
using UnityEngine.UI;
using LocalizationWizard;
[RequireComponent(typeof(Text))]
public class LocalizedFormatText : MonoBehaviour{

	public string formatId;
	[Space]
	public string arg;

	void OnEnable () {
		TextLocalizationManager localizationManager = FindObjectOfType<TextLocalizationManager>();
		string value = localizationManager.GetValue(formatId);
		if (value != null) {
			GetComponent <Text>().text = string.Format (value, arg); //Ok because format is like "Name: {0}".
		}
		else {
			// When no localized value is found, arg is shown on its own.
			GetComponent <Text>().text = arg;
		}
	}
}
