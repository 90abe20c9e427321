/*
 * Accumulates the distance the player drives this car and keeps it in PlayerPrefs per carId. The
 * stored total loads into PassedDistance on enable, grows each frame the player sits in the car,
 * and is written back on disable.
 */
using UnityEngine;

/// <summary>
/// This is a counter for distance driven using some car.
/// </summary>
[RequireComponent (typeof (RCC_CarControllerV3))]
[RequireComponent (typeof (RCC_EnterExitCar))]
public class Odometer : MonoBehaviour {
    private RCC_CarControllerV3 car;
    private RCC_EnterExitCar enterExit;

    public string carId;

    private float TotalPassedDistance {
        get {
            return PlayerPrefs.GetFloat (string.Format("{0}_passed_distance", carId).GetHashCode ().ToString (), 0);
        }
        set {
            PlayerPrefs.SetFloat (string.Format("{0}_passed_distance", carId).GetHashCode ().ToString (), value);
        }
    }

    public float PassedDistance {
        get;
        private set;
    }

    void Awake() {
        car = GetComponent<RCC_CarControllerV3>();
        enterExit = GetComponent<RCC_EnterExitCar>();
    }

    void OnEnable() {
        PassedDistance = TotalPassedDistance;
    }

    void OnDisable() {
        TotalPassedDistance = PassedDistance;
    }

    void Update() {
        if (enterExit.isPlayerIn) {
            // Dividing by 3600 turns a per-hour speed over a frame's seconds into distance: speed
            // 72 for 1 s adds 0.02.
            PassedDistance += car.speed * Time.deltaTime / 3600f;
        }
    }
}
