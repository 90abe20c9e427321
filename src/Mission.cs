using System;
using LocalizationWizard;
using UnityEngine;

/// <summary>
/// A task offered while the player stands in its TASK_START trigger and started from its UI. It
/// ends at its TASK_END trigger or by failing; success pays OnReward. Once the player leaves the
/// result screen it stays disabled until resetMinutes have passed since it finished.
/// </summary>
public abstract class Mission : Photon.PunBehaviour
{
    public enum Stage
    {
        STARTED,
        CONNECTED,
        COUNTDOWN,
        PLAYING,
        FINISHED,
        DISABLED
    }

    public delegate void StageDelegate(Stage stage, Mission mission);
    public event StageDelegate onMissionStageChanged;

    public string missionID;
    public MissionUI ui;
    public Money money;
    [Space]
    public MapProjectable targetMarker;
    public float resetMinutes = 5f;

    protected GameController gameController;

    private bool disabled;

    public Stage CurrentStage { get; private set; }
    public bool Started { get; private set; }
    public bool Finished { get; private set; }

    /// <summary>
    /// In DateTime ticks; 0 makes a disabled mission available again at once.
    /// </summary>
    public long LastFinishedDate
    {
        get { return ExtendedPrefs.GetLong(string.Format("{0}_finished_date", missionID), 0); }
        set { ExtendedPrefs.SetLong(string.Format("{0}_finished_date", missionID), value); }
    }

    private bool IsResetDue
    {
        get { return GameTimer.Now >= LastFinishedDate + (long)(resetMinutes * 60 * TimeSpan.TicksPerSecond); }
    }

    protected virtual void Awake()
    {
        gameController = FindObjectOfType<GameController>();
    }

    protected virtual void OnEnable()
    {
        if (IsResetDue)
            ResetMission();
        else
            DisableMission();
    }

    protected virtual void OnDisable()
    {
    }

    private void Update()
    {
        if (disabled && IsResetDue)
            ResetMission();
    }

    public virtual void OnPlayerInMissionTrigger(MissionTrigger.Type type, bool inTrigger)
    {
        // The UI may serve several missions: it is taken only while free and given back only by
        // the mission holding it.
        if (type == MissionTrigger.Type.TASK_START && !Started && !disabled)
        {
            if (inTrigger && !ui.AttachedMission)
                ui.Attach(this);
            else if (!inTrigger && ui.AttachedMission == this)
                ui.Attach(null);
        }
        else if (type == MissionTrigger.Type.TASK_END && inTrigger)
            FinishMission(true);
    }

    public void StartMission()
    {
        Started = true;
        Finished = false;
        OnMissionStart();
    }

    protected virtual void OnMissionStart()
    {
        Log("Mission started");
    }

    /// <summary>
    /// Ends a running mission once; a mission not running ignores it.
    /// </summary>
    public void FinishMission(bool success)
    {
        if (!Started || Finished)
            return;

        Finished = true;
        LastFinishedDate = GameTimer.Now;
        OnMissionStageChanged(Stage.FINISHED);
        OnMissionEnd(success);
        if (success)
            OnReward();
        GlobalEvents.OnMissionEnd(this, success);
    }

    protected virtual void OnMissionEnd(bool success)
    {
        Log(success ? "Mission finished" : "Mission failed");
    }

    public void DisableMission()
    {
        if (disabled)
            return;

        disabled = true;
        Started = false;
        OnMissionStageChanged(Stage.DISABLED);
        OnMissionDisable();
    }

    private void ResetMission()
    {
        disabled = false;
        Finished = false;
        if (targetMarker)
            targetMarker.selfTransform = targetMarker.transform;
        OnMissionReset();
    }

    protected virtual void OnMissionStageChanged(Stage stage)
    {
        CurrentStage = stage;
        if (onMissionStageChanged != null)
            onMissionStageChanged(stage, this);
    }

    protected abstract void OnMissionDisable();

    protected abstract void OnMissionReset();

    protected abstract void OnReward();

    protected virtual void OnMatchmakerEvent<T>(MatchmakerEventType e, T arg)
    {
    }

    public override void OnConnectedToMaster()
    {
        OnMatchmakerEvent(MatchmakerEventType.CONNECTED, PhotonNetwork.player);
    }

    public override void OnJoinedRoom()
    {
        OnMatchmakerEvent(MatchmakerEventType.ROOM_JOINED, PhotonNetwork.room);
    }

    public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
        OnMatchmakerEvent(MatchmakerEventType.PLAYER_CONNECTED, newPlayer);
    }

    public override void OnConnectionFail(DisconnectCause cause)
    {
        OnMatchmakerEvent(MatchmakerEventType.CONNECTION_LOST, cause);
    }

    public override void OnDisconnectedFromPhoton()
    {
        OnMatchmakerEvent(MatchmakerEventType.DISCONNECTED, PhotonNetwork.player);
    }

    protected void Connect(string version)
    {
        PhotonNetwork.ConnectUsingSettings(version);
    }

    protected void JoinRace(RoomType type, string id, byte maxPlayers)
    {
        PhotonNetwork.JoinOrCreateRoom(string.Format("{0}_{1}", type, id), new RoomOptions { MaxPlayers = maxPlayers }, TypedLobby.Default);
    }

    protected void Disconnect()
    {
        PhotonNetwork.Disconnect();
    }

    /// <summary>
    /// Points the map marker at the target and shows the localized text of textId.
    /// </summary>
    protected void ApplyTarget(Transform target, string textId)
    {
        if (targetMarker)
            targetMarker.selfTransform = target;

        if (ui.targetText)
        {
            TextLocalizationManager localization = FindObjectOfType<TextLocalizationManager>();
            ui.targetText.text = (localization ? localization.GetValue(textId) : null) ?? textId;
        }
    }

    protected void Log(string message)
    {
        Debug.LogFormat("[{0}] {1}", missionID, message);
    }
}
