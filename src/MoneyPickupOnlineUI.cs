/*
 * Mission UI for the online money pickup mission. It keeps a typed reference to the attached
 * mission, shows the reward range once one is attached, refreshes the collected reward on every
 * GUI pass while the mission runs, and shows the countdown group only in the countdown stage; the
 * mission itself writes the countdown digits into countDownText.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyPickupOnlineUI : MissionUI
{
    [Header("Money pickup online")]
    public GUIGroup countDownUI;
    public Text countDownText;
    [Space]
    public Text currentRewardText;

    MoneyPickupOnline mission;

    protected override void OnAttachedMissionChanged(Mission attachedMission)
    {
        base.OnAttachedMissionChanged(attachedMission);

        // Stays null for any other mission type, which skips the range text and the live reward
        // updates.
        mission = (attachedMission != null && attachedMission is MoneyPickupOnline) ? (attachedMission as MoneyPickupOnline) : null;

        if (mission)
        {
            // display maximum possible reward at mission start-up
            reward.text = string.Format("0 - {0}", mission.MaxReward);
        }
    }

    protected override void OnGUI()
    {
        base.OnGUI();

        // display current reward
        if (mission && mission.Started)
            currentRewardText.text = mission.CurrentReward.ToString();

    }

    protected override void AttachedMission_onMissionStageChanged(Mission.Stage stage, Mission mission)
    {
        base.AttachedMission_onMissionStageChanged(stage, mission);

        // Hidden in every other stage, so it disappears when PLAYING starts.
        if (countDownUI)
            countDownUI.SetVisible(stage == Mission.Stage.COUNTDOWN);

        switch (stage)
        {
            case Mission.Stage.STARTED:
                break;

            case Mission.Stage.CONNECTED:
                break;

            case Mission.Stage.COUNTDOWN:
                break;

            case Mission.Stage.PLAYING:
                break;
            case Mission.Stage.DISABLED:
                break;
        }
    }
}
