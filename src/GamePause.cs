using UnityEngine;
using UnityEngine.EventSystems;
using UGB;

/// <summary>
/// Pauses the game, dims audio and raises onGamePaused; Paused is static so any script can read it.
/// </summary>
public class GamePause : MobileBehaviour
{
    public delegate void PauseDelegate(bool isGamePaused);
    public static event PauseDelegate onGamePaused;

    public RectTransform pauseUI;

    [Space]
    [Range(0, 1)]
    public float audioVolumeAtPause;

    [Space]
    public bool pauseInMultiplayer;

    [Space]
    public bool OnLostFocusInEditor = true;

    public static bool Paused { get; private set; }

    private void Awake()
    {
        // Forces a known unpaused state on load, since timeScale and listener volume persist
        // across scenes.
        SetPause(false);
    }

    public void SetPause(bool value)
    {
        Paused = value;

        // While connected to Photon, time is stopped only if pauseInMultiplayer is set, so the
        // shared session keeps running.
        if (PhotonNetwork.connected)
            Time.timeScale = value && pauseInMultiplayer ? 0 : 1;
        else
            Time.timeScale = value ? 0 : 1;

        pauseUI.gameObject.SetActive(value);

        AudioListener.volume = value ? audioVolumeAtPause : 1;

        if (onGamePaused != null)
            onGamePaused(value);
    }

    protected override void OnApplicationFocus(bool focused)
    {
        base.OnApplicationFocus(focused);
        // Skips auto-pause while the on-screen keyboard is up, because opening it can take focus
        // away from the app, and in the editor unless OnLostFocusInEditor is set.
        if (!focused && !Paused && !TouchScreenKeyboard.visible && (OnLostFocusInEditor || !Application.isEditor))
            SetPause(true);
    }
}
