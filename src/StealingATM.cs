/*
 * Runs a timed mission: hitch a trailer, load an ATM into it, and drive to an end trigger for a
 * money reward. Awake records the starting poses of the trailer and ATM. While the mission runs,
 * trailer connection changes move the objective between trailer, ATM and destination. Interacting
 * with the ATM while hitched loads it and starts the timer. OnMissionEnd unhitches the trailer and
 * puts both back. UpdateObjects is called after each state change to keep thumbs and the end
 * trigger in step.
 */
using UnityEngine;
using UnityEngine.Events;

public class StealingATM : TimedMission
{
    [Space]
    public Trailer trailer;
    public InteractiveObject atm;
    [Space]
    public Transform stealedAtmContainer;
    public Transform endTrigger;

    [Header("Target")]
    public string atmTargetTextId;
    public string trailerTargetTextId;
    public string destinationTargetTextId;

    [Header("Stealing ATM")]
    public int reward = 4000;
    protected bool IsAtmInTrailer { get; private set; }

    private InteractiveThumb trailerThumb;
    private InteractiveThumb atmThumb;

    private Vector3 trailerPos;
    private Vector3 atmPos;
    private Quaternion trailerRot;
    private Quaternion atmRot;

    protected override void Awake()
    {
        base.Awake();
        trailerThumb = trailer.GetComponentInChildren<InteractiveThumb>();
        atmThumb = atm.GetComponentInChildren<InteractiveThumb>();

        trailerPos = trailer.transform.position;
        trailerRot = trailer.transform.rotation;

        atmPos = atm.transform.position;
        atmRot = atm.transform.rotation;

        // The ATM listener stays for the object's lifetime, while the trailer event is subscribed
        // only between mission start and end.
        atm.onInteract.AddListener(OnAtmInteract);
    }

    private void Trailer_onConnectionStateChanged(Trailer trailer, bool connected)
    {
        // Objective: unhitched goes to the trailer, hitched without the ATM goes to the ATM, and
        // hitched with the ATM goes to the destination.
        if (connected)
        {
            if (IsAtmInTrailer)
                ApplyTarget(endTrigger.transform, destinationTargetTextId);
            else
                ApplyTarget(atm.transform, atmTargetTextId);
        }
        else
            ApplyTarget(trailer.transform, trailerTargetTextId);
        UpdateObjects();
    }

    private void OnAtmInteract()
    {
        // Requires a hitched trailer and an empty one, so the ATM cannot be loaded twice; with
        // bool operands, & gives the same result as &&.
        if (trailer.IsConnected & !IsAtmInTrailer)
        {
            IsAtmInTrailer = true;
            // Parenting the ATM to the container makes it move with the trailer.
            MoveAtm(stealedAtmContainer, stealedAtmContainer.position, stealedAtmContainer.rotation);
            UpdateObjects();

            // The timer starts only once the ATM is loaded, not when the mission starts.
            StartMissionTimer();
            ApplyTarget(endTrigger.transform, destinationTargetTextId);
        }
    }

    protected override void OnMissionStart()
    {
        base.OnMissionStart();
        IsAtmInTrailer = false;
        UpdateObjects();
        trailer.onConnectionStateChanged += Trailer_onConnectionStateChanged;
        ApplyTarget(trailer.transform, trailerTargetTextId);
    }

    protected override void OnMissionEnd(bool success)
    {
        base.OnMissionEnd(success);
        // Unhitches the trailer and puts it back at the pose recorded in Awake.
        trailer.Connection.Disconnect(transform);
        trailer.transform.position = trailerPos;
        trailer.transform.rotation = trailerRot;
        UpdateObjects();
        // Returns the ATM to the mission object at its recorded world pose. IsAtmInTrailer is
        // cleared only on the next mission start.
        MoveAtm(transform, atmPos, atmRot);
        trailer.onConnectionStateChanged -= Trailer_onConnectionStateChanged;
    }

    protected override void OnMissionReset()
    {
        atm.gameObject.SetActive(true);
        UpdateObjects();
    }

    protected override void OnMissionDisable()
    {
        atm.gameObject.SetActive(false);
    }

    private void UpdateObjects()
    {
        // The ATM thumb shows only during a running mission, with the trailer hitched and the ATM
        // not yet loaded. The end trigger is active only while the trailer is hitched and the ATM
        // is loaded.
        atmThumb.gameObject.SetActive(Started && !Finished && !IsAtmInTrailer && trailer.IsConnected);
        trailerThumb.gameObject.SetActive(Started && !Finished);

        endTrigger.gameObject.SetActive(trailer.IsConnected && IsAtmInTrailer);
    }

    protected override void OnReward()
    {
        // Each target is checked first, so a missing text or money component is simply skipped.
        if (ui.finalReward)
            ui.finalReward.text = reward.ToString();
        if (money)
            money.AddMoney(reward);
    }

    public override void OnPlayerInMissionTrigger(MissionTrigger.Type type, bool inTrigger)
    {
        base.OnPlayerInMissionTrigger(type, inTrigger);
        // Shows the reward amount when the player enters the mission's start trigger.
        if (inTrigger && type == MissionTrigger.Type.TASK_START && ui.reward)
                ui.reward.text = reward.ToString();
    }

    private void MoveAtm(Transform parent, Vector3 pos, Quaternion rot)
    {
        atm.transform.SetParent(parent);
        atm.transform.position = pos;
        atm.transform.rotation = rot;
    }
}
