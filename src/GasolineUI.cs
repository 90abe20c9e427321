using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the level of the gasoline it is given as the fill of an image.
/// </summary>
public class GasolineUI : MonoBehaviour
{
    public Gasoline gasoline;
    public Image level;

    private void OnGUI()
    {
        if (gasoline)
            level.fillAmount = gasoline.gasoline;
    }
}
