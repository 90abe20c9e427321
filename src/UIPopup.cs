using LocalizationWizard;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A popup with a localized title and message; ids without a text are shown as they are.
/// </summary>
public class UIPopup : MonoBehaviour
{
    public GUIGroup popup;
    public Text title;
    public Text message;

    /// <summary>
    /// With autoHide the popup closes after duration seconds and its fade.
    /// </summary>
    public static void ShowPopup(string titleId, string messageId, bool autoHide, float duration, float fade)
    {
        UIPopup instance = FindObjectOfType<UIPopup>();
        TextLocalizationManager localization = FindObjectOfType<TextLocalizationManager>();

        instance.title.text = (localization ? localization.GetValue(titleId) : null) ?? titleId;
        instance.message.text = (localization ? localization.GetValue(messageId) : null) ?? messageId;
        instance.popup.Show();

        instance.StopAllCoroutines();
        if (autoHide)
            CoroutineUtility.Do(instance, instance.popup.Hide, duration + fade);
    }
}
