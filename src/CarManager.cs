/*
 * Spawns the player's car at a spawn point during Awake, wraps its components for the game
 * controller, and keeps a purchase time per car in extended prefs so a car counts as delivered
 * once its delivery time has passed. Awake falls back to the first configured car when no default
 * is stored, then copies the damage setting onto the spawned controller.
 */
using UnityEngine;

public class CarManager : MonoBehaviour
{
	public Transform carSpawn;

	CarSettings settings;
	GameController gameController;

	void Awake()
	{
		settings = CarSettings.Instance;

		gameController = FindObjectOfType<GameController>();

		if (string.IsNullOrEmpty(GameState.DefaultCar) && settings.cars.Count > 0)
			GameState.DefaultCar = settings.cars[0].id;

		var playerCar = SpawnCar(settings.FindCarById(GameState.DefaultCar), carSpawn);

		gameController.CurrentCar = new Car(playerCar);
		gameController.CurrentCar.controller.useDamage = GameSettings.Instance.DamageEnabled;
	}

	public GameObject SpawnCar(CarState car, Transform place)
	{
		var gm = car.InstantiateGameModel(place.position, place.rotation);
		var tc = gm.GetComponent<TuningController>();
		tc.Initialize();
		tc.Load();

		return gm;
	}

	public class Car
	{
		public RCC_CarControllerV3 controller;
		public RCC_AICarController aiController;
		public RCC_EnterExitCar enterExit;
		public CarBehaviour behaviour;
		public Horn horn;
		public Siren siren;

		public Car(GameObject carObject)
		{
			controller = carObject.GetComponent<RCC_CarControllerV3>();
			aiController = carObject.GetComponent<RCC_AICarController>();
			enterExit = carObject.GetComponentInChildren<RCC_EnterExitCar>();
			behaviour = carObject.GetComponent<CarBehaviour>();
			horn = carObject.GetComponentInChildren<Horn>();
			siren = carObject.GetComponentInChildren<Siren>(true);
		}
	}

	public static bool IsCarDelivered(CarState car)
	{
		if ((int)car.lockType == 0)
			return true;

		if (Build.IsMasterVersion)
			return true;

		var boughtDate = GetBoughtDate(car);
		// A missing purchase time reads as -1 and fails the > 0 test; minutes become units of
		// 10,000,000 per second, so 5 delivery minutes add 5*60*10,000,000 = 3,000,000,000.
		return boughtDate > 0 && boughtDate + (long)(car.deliverMinutes * 60 * 10000000) < GameTimer.Now;
	}

	public static long SpeedUpDelivery(CarState car, float speedUpMinutes)
	{
		// Moving the stored purchase time earlier by the given minutes lets IsCarDelivered pass
		// that much sooner.
		var boughtDate = GetBoughtDate(car) - (long)(speedUpMinutes * 60 * 10000000);

		ExtendedPrefs.SetLong($"car_bought_{car.id}".GetHashCode().ToString(), boughtDate);

		return boughtDate;
	}

	public static long GetBoughtDate(CarState car)
	{
		return ExtendedPrefs.GetLong($"car_bought_{car.id}".GetHashCode().ToString(), -1);
	}
}
