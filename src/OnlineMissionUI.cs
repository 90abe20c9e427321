/*
 * Extends MissionUI with online panels. Awake looks up the scene's localization manager and shows
 * the nickname panel when the scene transaction's "online" value is true, with forceShowOnlineUI
 * passed as the default. On each stage change the base handling runs first; then COUNTDOWN shows
 * the countdown panel, PLAYING swaps it for the game panel, and DISABLED hides the finish and fail
 * panels. Exiting the mission raises a scene-switch intent with 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineMissionUI : MissionUI {
    [Header("Online UI")]
    public bool forceShowOnlineUI;
    [Space]
    public GUIGroup countdownUI;
    public GUIGroup gameUI;
    public GUIGroup nicknameUI;
    [Space]
    public Text countdownText;
    [Header("Leaderboard")]
    public Sprite avatarPlaceholder;

    protected LocalizationWizard.TextLocalizationManager localization;
    [Space]
    public Color defaultColor = Color.white;
    public Color playerColor = Color.green;

    protected override void Awake() {
        base.Awake();

        localization = FindObjectOfType<LocalizationWizard.TextLocalizationManager>();

        if(SceneTransaction.Instance.Get("online", forceShowOnlineUI)) {
            nicknameUI.Show();
        }
    }

    public override void OnExitMission() {
        base.OnExitMission();
        
        GlobalEvents.OnIntentToSwitchScene(1);
    }

    protected override void AttachedMission_onMissionStageChanged(Mission.Stage stage, Mission mission) {
        base.AttachedMission_onMissionStageChanged(stage, mission);
        switch(stage) {
            case Mission.Stage.STARTED:
            break;
            case Mission.Stage.CONNECTED:
            break;
            case Mission.Stage.COUNTDOWN:
            countdownUI.Show();
            // Deactivates the game panel's object directly instead of calling Hide, so Hide's own
            // logic does not run here.
            gameUI.gameObject.SetActive(false);
            break;
            case Mission.Stage.PLAYING:
            countdownUI.Hide();
            gameUI.Show();
            break;
            case Mission.Stage.FINISHED:
            break;
            case Mission.Stage.DISABLED:
            // Unity's null check lets either panel be left unassigned or already destroyed.
            if(finishUI)
                finishUI.Hide();
            if(failUI)
                failUI.Hide();
            break;
        }
    }
}
