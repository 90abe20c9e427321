using UnityEngine;

/// <summary>
/// The in-car screen; its get-out button takes the player out of the current car.
/// </summary>
public class CarCanvas : MonoBehaviour
{
    private GameController gameController;

    private void Awake()
    {
        gameController = FindObjectOfType<GameController>();
    }

    public void OnGetOutOfCar()
    {
        GlobalEvents.OnPlayerInCarStateChanged(false, gameController.CurrentCar.enterExit);
    }
}
