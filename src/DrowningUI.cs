/*
 * Shows a drowning fill bar and countdown while the player drowns, driven by the static
 * drowning-state event. The handler keeps the controller only while drowning. OnGUI then reads its
 * progress and timer on each GUI pass, and stops updating once IsPlayerDrowned is true.
 */
using UnityEngine;
using UnityEngine.UI;

public class DrowningUI : MonoBehaviour
{
    public GUIGroup ui;
    [Space]
    public Image drowningImage;
    public Text timerText;
    
    private DrowningController controller;
    
    private void Awake()
    {

    }
    
    private void OnEnable()
    {
        ui.gameObject.SetActive(false);
        DrowningController.onPlayerDrowningStateChanged += DrowningController_onPlayerDrowningStateChanged;
    }

    private void OnDisable()
    {
        DrowningController.onPlayerDrowningStateChanged -= DrowningController_onPlayerDrowningStateChanged;
    }

    private void DrowningController_onPlayerDrowningStateChanged(bool isDrowning, DrowningController controller)
    {
        ui.SetVisible(isDrowning);
        this.controller = isDrowning ? controller : null;
    }

    private void OnGUI()
    {
        if (controller != null && !controller.IsPlayerDrowned)
        {
            drowningImage.fillAmount = controller.DrowningProgress;
            // Remaining seconds to one decimal: for example, drowningTime 10 and DrowningTimer 3.5
            // show "6.5".
            timerText.text = string.Format("{0:0.0}", controller.drowningTime - controller.DrowningTimer);
        }
    }
}
