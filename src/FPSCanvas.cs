using UnityEngine;

/// <summary>
/// The on-foot screen; its get-in button puts the player into the current car.
/// </summary>
public class FPSCanvas : MonoBehaviour
{
    private GameController gameController;

    private void Awake()
    {
        gameController = FindObjectOfType<GameController>();
    }

    public void OnGetInCar()
    {
        GlobalEvents.OnPlayerInCarStateChanged(true, gameController.CurrentCar.enterExit);
    }
}
