/*
 * Payment dialog that passes its button click to onClick subscribers and shows or hides itself
 * through the GUIGroup required on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(GUIGroup))]
public class GasStationPaymentDialog : MonoBehaviour
{
    public delegate void VoidDelegate();
    public event VoidDelegate onClick;

    public Text priceText;

    public void Attach(GasStation station)
    {
    }

    public void OnButtonClick()
    {
        if (onClick != null)
            onClick();
    }

    public void SetVisible(bool visible)
    {
        GetComponent<GUIGroup>().SetVisible(visible);
    }
}
