/*
 * Shows a car on the maps only while the player is outside it. Projection starts on enable or when
 * the player leaves this car, and stops when the player enters it or the component is disabled.
 */
using UnityEngine;


[RequireComponent(typeof(RCC_EnterExitCar))]
public class CarMapProjectable : MapProjectable
{
    private RCC_EnterExitCar car;
    private GameController gameController;

    protected override void OnEnable()
    {
        car = GetComponent<RCC_EnterExitCar>();
        gameController = GameObject.FindObjectOfType<GameController>();
        mainMap = null;

        if (gameController)
        {
            additionalMaps = gameController.maps;
        }

        if (!car.isPlayerIn)
        {
            Project();
        }


        GlobalEvents.onPlayerInCarStateChanged += GlobalEvents_onPlayerInCarStateChanged;
    }

    private void GlobalEvents_onPlayerInCarStateChanged(bool arg1, RCC_EnterExitCar arg2)
    {
        // Events about other cars are ignored, and the IsProjected checks keep a repeated event
        // from projecting or stopping twice.
        if (!arg1 && arg2 == car && !IsProjected)
        {
            Project();
        }
        if (arg1 && arg2 == car && IsProjected)
        {
            StopProjection();
        }
    }

    protected override void OnDisable()
    {
        if (IsProjected)
        {
            StopProjection();
        }
        GlobalEvents.onPlayerInCarStateChanged -= GlobalEvents_onPlayerInCarStateChanged;

    }
}
