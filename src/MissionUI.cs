using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A mission's screen: the offer with its reward and start button while the player stands at the
/// start, the timer and target while it runs, and the finish or fail screen at its end.
/// </summary>
public class MissionUI : MonoBehaviour
{
    public GUIGroup startUI;
    public Text reward;
    [Space]
    public Text timer;
    public Text targetText;
    [Space]
    public GUIGroup finishUI;
    public GUIGroup failUI;
    public Text finalReward;

    public Mission AttachedMission { get; private set; }

    protected virtual void Awake()
    {
    }

    protected virtual void OnGUI()
    {
    }

    private void OnEnable()
    {
        GlobalEvents.onMissionEnd += GlobalEvents_onMissionEnd;
    }

    private void OnDisable()
    {
        GlobalEvents.onMissionEnd -= GlobalEvents_onMissionEnd;
    }

    public void Attach(Mission mission)
    {
        if (AttachedMission)
            AttachedMission.onMissionStageChanged -= AttachedMission_onMissionStageChanged;

        AttachedMission = mission;

        if (mission)
            mission.onMissionStageChanged += AttachedMission_onMissionStageChanged;

        OnAttachedMissionChanged(mission);
    }

    protected virtual void OnAttachedMissionChanged(Mission attachedMission)
    {
        if (startUI)
            startUI.SetVisible(attachedMission);
    }

    protected virtual void AttachedMission_onMissionStageChanged(Mission.Stage stage, Mission mission)
    {
    }

    private void GlobalEvents_onMissionEnd(Mission mission, bool success)
    {
        if (mission != AttachedMission)
            return;

        if (finishUI)
            finishUI.SetVisible(success);
        if (failUI)
            failUI.SetVisible(!success);
        if (timer)
            timer.text = "";
        if (targetText)
            targetText.text = "";
    }

    /// <summary>
    /// The start button: starts the offered mission.
    /// </summary>
    public void OnStartMission()
    {
        if (startUI)
            startUI.Hide();
        AttachedMission.StartMission();
    }

    /// <summary>
    /// The result screen's button: closes it and disables the finished mission.
    /// </summary>
    public virtual void OnExitMission()
    {
        if (finishUI)
            finishUI.Hide();
        if (failUI)
            failUI.Hide();
        if (AttachedMission && AttachedMission.Finished)
            AttachedMission.DisableMission();
        Attach(null);
    }
}
