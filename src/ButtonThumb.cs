using UnityEngine;

/// <summary>
/// A thumb pressed through its on-screen button, which is shown only while the thumb is active.
/// </summary>
public class ButtonThumb : InteractiveThumb
{
    public InteractiveThumbButton button;

    private void OnEnable()
    {
        button.gameObject.SetActive(true);
        button.button.onClick.AddListener(OnInteract);
    }

    private void OnDisable()
    {
        button.button.onClick.RemoveListener(OnInteract);
        button.gameObject.SetActive(false);
    }
}
