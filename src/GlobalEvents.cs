/*
 * A static hub of game-wide events. Code subscribes to a lowercase event and raises it by calling
 * the matching method, which passes its arguments to every listener. Each raise method checks for
 * null first, so raising an event with no subscribers does nothing instead of throwing.
 * Subscriptions are static, so a listener stays attached until it removes itself; MissionUI
 * removes its listener in OnDisable.
 */
using System;

/// <summary>
/// Game-wide events; each is raised through the method of the same name with a capital first letter.
/// </summary>
public static class GlobalEvents
{
    /// <summary>
    /// True when the player gets in. FPSCanvas and CarCanvas raise it with the current car's
    /// enter-exit component.
    /// </summary>
    public static event Action<bool, RCC_EnterExitCar> onPlayerInCarStateChanged;
    public static event Action<RCC_CarControllerV3> onCarHorn;
    public static event Action onRestartPressed;
    public static event Action<int> onIntentToSwitchScene;
    public static event Action<WorldPickupItem> onWorldItemPickedUp;
    /// <summary>
    /// The bool is true on success. Mission.FinishMission raises it last, after its reward step.
    /// </summary>
    public static event Action<Mission, bool> onMissionEnd;
    public static event Action onRefuelCarInGasStation;
    public static event Action<MusicPlayer, bool> onCarMusic;

    public static void OnPlayerInCarStateChanged(bool isInCar, RCC_EnterExitCar car)
    {
        if (onPlayerInCarStateChanged != null)
            onPlayerInCarStateChanged(isInCar, car);
    }

    public static void OnCarHorn(RCC_CarControllerV3 car)
    {
        if (onCarHorn != null)
            onCarHorn(car);
    }

    public static void OnRestartPressed()
    {
        if (onRestartPressed != null)
            onRestartPressed();
    }

    public static void OnIntentToSwitchScene(int sceneIndex)
    {
        if (onIntentToSwitchScene != null)
            onIntentToSwitchScene(sceneIndex);
    }

    public static void OnWorldItemPickedUp(WorldPickupItem item)
    {
        if (onWorldItemPickedUp != null)
            onWorldItemPickedUp(item);
    }

    public static void OnMissionEnd(Mission mission, bool success)
    {
        if (onMissionEnd != null)
            onMissionEnd(mission, success);
    }

    public static void OnRefuelCarInGasStation()
    {
        if (onRefuelCarInGasStation != null)
            onRefuelCarInGasStation();
    }

    public static void OnCarMusic(MusicPlayer player, bool isPlaying)
    {
        if (onCarMusic != null)
            onCarMusic(player, isPlaying);
    }
}
