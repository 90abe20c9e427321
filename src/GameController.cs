/*
 * Coordinates the driving scene. Awake finds the camera, player, first-person input, canvases and
 * fuel UI, and restores from PlayerPrefs whether the player was in a car. Start broadcasts that
 * state, sets visibility and map targets, and places the player beside the current car's exit
 * point. Afterwards it reacts to GlobalEvents for entering or leaving cars, restart, scene switch
 * and siren pickups. UI callbacks drive CurrentCar's lights, indicators, siren and horn. Start
 * relies on the references that Awake fills in.
 */
using UnityEngine;
using static CarManager;
using RALNEDEX;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public Car CurrentCar;
    public InteractiveMap[] maps = new InteractiveMap[0];

    public RCC_Camera carCamera { get; internal set; }
    public CharacterMotor player { get; internal set; }
    public FPSInputController fpsInput { get; internal set; }
    public FPSCanvas fpsCanvas { get; private set; }
    public CarCanvas carCanvas { get; private set; }
    public GasolineUI gasolineUI { get; private set; }

    public GameSettings gameSettings { get; private set; }

    /// <summary>
    /// Stored as 1 or 0 under "player_in_car"; a missing key reads as false, so the first run
    /// starts on foot.
    /// </summary>
    private static bool PlayerInCarSaved
    {
        get { return PlayerPrefs.GetInt("player_in_car", 0) == 1; }
        set { PlayerPrefs.SetInt("player_in_car", value ? 1 : 0); }
    }

    public bool IsPlayerInCar { get; private set; }

    private void Awake()
    {
        RCC_Settings.Instance.controllerType = RCC_Settings.ControllerType.Mobile;
        // An empty inspector array means every InteractiveMap found in the scene is used.
        if (maps.Length == 0)
            maps = FindObjectsOfType<InteractiveMap>();
        IsPlayerInCar = PlayerInCarSaved;
        
        carCamera = FindObjectOfType<RCC_Camera>();
        player = FindObjectOfType<CharacterMotor>();
        fpsInput = FindObjectOfType<FPSInputController>();

        fpsCanvas = FindObjectOfType<FPSCanvas>();
        carCanvas = FindObjectOfType<CarCanvas>();
        gasolineUI = FindObjectOfType<GasolineUI>();
        // Both canvases start hidden; Start turns on the one that matches IsPlayerInCar.
        carCanvas.gameObject.SetActive(false);
        fpsCanvas.gameObject.SetActive(false);

        gameSettings = GameSettings.Instance;
    }

    private void Start()
    {
        // Broadcasts the restored state together with the current car's enter/exit component, so
        // subscribers start in step with the saved state.
        GlobalEvents.OnPlayerInCarStateChanged(IsPlayerInCar, CurrentCar.enterExit);

        foreach (var map in maps)
            map.target = IsPlayerInCar ? carCamera.transform : fpsInput.FPSmotor.FPSmain;

        carCamera.gameObject.SetActive(IsPlayerInCar);
        player.gameObject.SetActive(!IsPlayerInCar);
        fpsCanvas.gameObject.SetActive(!IsPlayerInCar);
        carCanvas.gameObject.SetActive(IsPlayerInCar);

        
        // Places the player 1.5 units behind and 2 units to the left of the car's get-out point,
        // turned 50 degrees further about Y. This is done even when the player object is inactive.
        player.transform.position = CurrentCar.enterExit.getOutPosition.position - CurrentCar.enterExit.getOutPosition.forward * 1.5f - CurrentCar.enterExit.getOutPosition.right * 2;
        player.transform.rotation = Quaternion.Euler(CurrentCar.enterExit.getOutPosition.rotation.eulerAngles + new Vector3(0, 50));
    }

    private void OnEnable()
    {
        GlobalEvents.onCarHorn += GlobalEvents_onCarHorn;
        GlobalEvents.onPlayerInCarStateChanged += GlobalEvents_onPlayerInCarStateChanged;

        GlobalEvents.onRestartPressed += GlobalEvents_onRestartPressed;
        GlobalEvents.onIntentToSwitchScene += GlobalEvents_onIntentToSwitchScene;
        GlobalEvents.onWorldItemPickedUp += GlobalEvents_onWorldItemPickedUp;
    }

    private void OnDisable()
    {
        GlobalEvents.onCarHorn -= GlobalEvents_onCarHorn;
        GlobalEvents.onPlayerInCarStateChanged -= GlobalEvents_onPlayerInCarStateChanged;

        GlobalEvents.onRestartPressed -= GlobalEvents_onRestartPressed;
        GlobalEvents.onIntentToSwitchScene -= GlobalEvents_onIntentToSwitchScene;
        GlobalEvents.onWorldItemPickedUp -= GlobalEvents_onWorldItemPickedUp;
    }

    private void GlobalEvents_onWorldItemPickedUp(WorldPickupItem arg)
    {
        // Reacts only to a police blinker pickup, and only when the current car has both a siren
        // and a horn.
        if (arg is PoliceBlinkerPickup && CurrentCar.siren != null && CurrentCar.horn != null)
        {
            // The car and its original clip are captured here so the delayed restore puts it back
            // on that car, even after a switch to another.
            Car car = CurrentCar;
            AudioClip baseClip = CurrentCar.horn.source.clip;
            CurrentCar.siren.gameObject.SetActive(true);
            // From here until the delayed restore, the horn plays the siren's clip.
            CurrentCar.horn.source.clip = CurrentCar.siren.hornClip;

            // Restores the horn once the siren's lifetime is over.
            CoroutineUtility.Do(this, () =>
            {
                car.siren.gameObject.SetActive(false);
                car.horn.source.clip = baseClip;
            }, Siren.LIFE_TIME);
        }
    }

    public void OnUpdateGameSettings()
    {
        // Manual transmission turns off RCC auto reverse. The damage flag goes only to car
        // controllers in the scene at the time of this call.
        RCC_Settings.Instance.autoReverse = !gameSettings.ManualTransmission;
        foreach (var car in FindObjectsOfType<RCC_CarControllerV3>())
        {
            car.useDamage = gameSettings.DamageEnabled;
        }
    }

    private void GlobalEvents_onRestartPressed()
    {
        SceneLoader.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    private void GlobalEvents_onIntentToSwitchScene(int arg)
    {
        SceneLoader.LoadScene(arg);
    }

    private void GlobalEvents_onPlayerInCarStateChanged(bool arg, RCC_EnterExitCar car)
    {
        // Enters only if the player is not already in this car, and exits only if they are, so a
        // repeated event with the same state causes no second Enter or Exit.
        if (arg && !car.isPlayerIn)
        {
            car.Enter(player.gameObject);
            gasolineUI.gasoline = car.GetComponentInParent<Gasoline>();
            // CurrentCar is rebuilt around the entered car so that later blinker, light and horn
            // callbacks act on it.
            CurrentCar = new Car(car.gameObject);
            CarStateHolder state = car.GetComponent<CarStateHolder>();
            // Unity's object check on state skips a missing holder; when a state exists, its id
            // becomes the saved default car.
            if (state && state.state != null)
                GameState.DefaultCar = state.state.id;
        }
        else if (!arg && car.isPlayerIn)
            car.Exit();

        // The car canvas shows only when the player really is in the car after the enter attempt;
        // otherwise the FPS canvas stays up.
        fpsCanvas.gameObject.SetActive(!(car.isPlayerIn && arg));
        carCanvas.gameObject.SetActive(car.isPlayerIn && arg);

        foreach (var map in maps)
            map.target = car.isPlayerIn ? car.transform : fpsInput.FPSmotor.FPSmain;

        // Records and saves arg as passed, whether or not Enter or Exit changed car.isPlayerIn.
        IsPlayerInCar = arg;
        PlayerInCarSaved = arg;
    }

    private void GlobalEvents_onCarHorn(RCC_CarControllerV3 car)
    {
    }

    public void OnRightBlinkerEnabled(bool enabled)
    {
        // The left, right and emergency callbacks all write the same indicatorsOn field, so
        // disabling any one sets it to Off. For example, emergency on followed by right blinker
        // off clears the hazards.
        CurrentCar.controller.indicatorsOn = enabled ? RCC_CarControllerV3.IndicatorsOn.Right : RCC_CarControllerV3.IndicatorsOn.Off;
    }

    public void OnLeftBlinkerEnabled(bool enabled)
    {
        CurrentCar.controller.indicatorsOn = enabled ? RCC_CarControllerV3.IndicatorsOn.Left : RCC_CarControllerV3.IndicatorsOn.Off;
    }

    public void OnLightsEnabled(bool enabled)
    {
        // The chained assignment switches low and high beams together.
        CurrentCar.controller.highBeamHeadLightsOn = CurrentCar.controller.lowBeamHeadLightsOn = enabled;
    }

    public void OnEmergencyEnabled(bool enabled)
    {
        CurrentCar.controller.indicatorsOn = enabled ? RCC_CarControllerV3.IndicatorsOn.All : RCC_CarControllerV3.IndicatorsOn.Off;
    }

    public void OnSirenEnabled(bool enabled)
    {
        // isActiveAndEnabled requires the siren object to be active, so this toggle has an effect
        // only while a police blinker pickup has switched the siren on.
        if(CurrentCar.siren && CurrentCar.siren.isActiveAndEnabled)
        {
            CurrentCar.siren.SetActive(enabled);
        }
    }

    public void OnHornEnabled(bool enabled)
    {
        if (CurrentCar.horn)
        {
            if (enabled)
            {
                // The horn event is raised before the sound starts; this class's own handler for
                // it has an empty body.
                GlobalEvents.OnCarHorn(CurrentCar.controller);
                CurrentCar.horn.Play();
            }
            else
                CurrentCar.horn.Stop();
        }
    }
}
