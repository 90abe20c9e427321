/*
 * Refuels the current car while it stands in the station area. OnCarInPlace looks up the car's
 * Gasoline, starts or stops the refuel coroutine, and reports the change through
 * onRefuellingStateChanged. The coroutine tops up every 0.3 seconds until the tank reaches 1.
 */
using System.Collections;
using UnityEngine;

public class GasStation : MonoBehaviour
{
    private const float REFUEL_UPDATE_TIME = 0.3f;

    public BoolEvent onRefuellingStateChanged;

    public float refuelSpeed = 1;

    public bool CarInPlace { get; private set; }

    private GameController gameController;
    private Gasoline currentCarGasoline;

    private void Awake()
    {
        gameController = FindObjectOfType<GameController>();
    }

    public void OnCarInPlace(bool inPlace)
    {
        // Calls with an unchanged value are ignored, so only one refuel coroutine runs at a time.
        if (inPlace != CarInPlace)
        {
            CarInPlace = inPlace;
            currentCarGasoline = CarInPlace ? gameController.CurrentCar.controller.GetComponent<Gasoline>() : null;
            if (CarInPlace)
                StartCoroutine(Refuel());
            else
                StopAllCoroutines();
            onRefuellingStateChanged.Invoke(CarInPlace);
        }
    }

    private IEnumerator Refuel()
    {
        yield return null;
        while (currentCarGasoline && currentCarGasoline.gasoline < 1)
        {
            // Adds 0.3 × refuelSpeed per step. At speed 1, an empty tank goes 0.3, 0.6, 0.9, 1.2
            // and can end above 1.
            currentCarGasoline.gasoline += (REFUEL_UPDATE_TIME * refuelSpeed);
            yield return new WaitForSeconds(REFUEL_UPDATE_TIME);
        }
        // Raised when the loop ends, either because the tank is full or because the Gasoline is
        // gone; a stop through StopAllCoroutines skips it.
        GlobalEvents.OnRefuelCarInGasStation();
    }
}
