using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Timed mission where the local player joins a time-trial room, waits through a countdown with the
/// handbrake held, then drives a spawned car collecting pickups. The payout is CurrentReward.
/// </summary>
[RequireComponent(typeof(PhotonView))]
public class MoneyPickupOnline : TimedMission
{
    [Header("Money pickup online")]
    public string disconnectedTitleId;
    public string disconnectedMessageId;

    SpawnPoints spawn;
    AudioSource audio;

    RCC_EnterExitCar playerCar;
    CarManager.Car racePlayerCar;

    PlayerBehaviour playerBehaviour;
    int playerSpawnPosition;

    public int CurrentReward { get; private set; }
    public int MaxReward { get; private set; }

    List<WorldPickupItem> items = new List<WorldPickupItem>();

    protected override void Awake()
    {
        base.Awake();

        // pick some important components 
        audio = GetComponent<AudioSource>();
        spawn = GetComponentInChildren<SpawnPoints>();

        // calculate max reward for possible money pickups
        MaxReward = 0;

        // gather all pickups into single list
        items = new List<WorldPickupItem>(GetComponentsInChildren<WorldPickupItem>(true));

        // sum money on each money pickup
        foreach (WorldPickupItem item in items)
            if (item is MoneyPickup)
                MaxReward += (item as MoneyPickup).money;
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // they might have been disabled by something, so we need to readd listener
        foreach (WorldPickupItem wpi in items)
            wpi.onItemPickedUp += OnItemPickedUp;

        // it the race is in menu section, then it will disconnect from matchmaker
        // so we need a way to disconnect from matchmaker
        GlobalEvents.onRestartPressed += GlobalEvents_onRestartPressed;
        GlobalEvents.onIntentToSwitchScene += GlobalEvents_onIntentToSwitchScene;
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        foreach (WorldPickupItem wpi in items)
            wpi.onItemPickedUp -= OnItemPickedUp;

        GlobalEvents.onRestartPressed -= GlobalEvents_onRestartPressed;
        GlobalEvents.onIntentToSwitchScene -= GlobalEvents_onIntentToSwitchScene;
    }

    protected override void OnMissionStart()
    {
        base.OnMissionStart();

        // custom logic of timer
        OnTimerUpdate(missionTime);

        OnMissionStageChanged(Stage.STARTED);

        // disable driving controle until countdown finishes
        playerBehaviour = gameController.carCamera.GetComponentInChildren<PlayerBehaviour>(true);
        playerBehaviour.enabled = false;

        // disable fuel usage
        gameController.CurrentCar.controller.GetComponent<Gasoline>().enabled = false;
    }

    protected override void OnMissionEnd(bool success)
    {
        base.OnMissionEnd(success);

        // success is true if player won/finished the mission
        if (!success)
        {
            // Stops the countdown so a failed mission never sends OnRaceStart afterwards.
            StopAllCoroutines();

            //forcing last finished date to 0 forces UI to take saved state
            LastFinishedDate = 0;
            DisableMission();
        }

        // destroy network player
        DestroyNetworkPlayer();

        // then disconnect from multiplayer match
        if (PhotonNetwork.connected)
            Disconnect();

        // enabled player controls
        playerBehaviour.enabled = true;

        // enabled fuel usage
        gameController.CurrentCar.controller.GetComponent<Gasoline>().enabled = true;
    }

    [PunRPC]
    void OnRaceStart()
    {
        // play the race
        OnMissionStageChanged(Stage.PLAYING);
        // Also stops the local countdown when the race start arrives first or is triggered by a
        // master switch.
        StopAllCoroutines();

        StartMissionTimer();

        // release handbrake of network player
        racePlayerCar.controller.handbrakeInput = 0;
    }

    [PunRPC]
    void StartCountDown()
    {
        // The room is full now, so the local player's position in the final player list picks
        // the spawn point; for example, the third in the list uses spawn.points[2].
        for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
        {
            if(PhotonNetwork.playerList[i].isLocal)
            {
                playerSpawnPosition = i;
                break;
            }
        }

        // create network player
        CreateNetworkPlayer();

        // start countdown
        OnMissionStageChanged(Stage.COUNTDOWN);
    }

    protected override void OnMissionStageChanged(Stage stage)
    {
        base.OnMissionStageChanged(stage);

        Log(string.Format("Stage changed {0}", stage.ToString()));
        
        switch(stage)
        {
            case Stage.STARTED:
                // connect to matchmaker
                Connect("1.0");
                break;

            case Stage.CONNECTED:
                break;

            case Stage.COUNTDOWN:
                StartCoroutine(CountDownCoroutine());
                break;

            case Stage.PLAYING:
                break;

            case Stage.FINISHED:
                break;

            case Stage.DISABLED:
                break;
        }
    }

    protected override void OnMatchmakerEvent<T>(MatchmakerEventType e, T arg)
    {
        base.OnMatchmakerEvent(e, arg);

        //ignore other stuff
        if (!Started)
            return;

        Log(string.Format("Network event {0}", e.ToString()));

        switch (e)
        {
            case MatchmakerEventType.CONNECTED:
                OnMissionStageChanged(Stage.CONNECTED);
                // The room size equals the number of spawn points, which keeps each player's join
                // index a valid spawn index.
                JoinRace(RoomType.TIME_TRIAL, missionID, (byte)spawn.points.Count);
                break;

            case MatchmakerEventType.ROOM_JOINED:
                
                // Re-dispatches through this method so the full-room check below also runs for our
                // own join.
                OnMatchmakerEvent(MatchmakerEventType.PLAYER_CONNECTED, PhotonNetwork.player);
                
                break;

            case MatchmakerEventType.CONNECTION_LOST:
                //lost connection to multiplayer server
                UIPopup.ShowPopup(disconnectedTitleId, disconnectedMessageId, true, 8, 0.2f);
                // Falls through so a lost connection also fails the mission after the popup.
                goto case MatchmakerEventType.DISCONNECTED;

            case MatchmakerEventType.DISCONNECTED:
                //we might get kicked out of room if server detects cheating,
                //since we are racing alone we just fail the race

                //fail it only if disconnected before race ends
                if (Started && !Finished)
                    FinishMission(false);
                break;

            case MatchmakerEventType.PLAYER_CONNECTED:
                //create network player as soon as possible

                if (PhotonNetwork.inRoom && PhotonNetwork.room.playerCount == PhotonNetwork.room.maxPlayers && PhotonNetwork.player.isMasterClient)
                {
                    // close the room 
                    PhotonNetwork.room.open = false;
                    // and start the countdown
                    PhotonNetwork.RPC(photonView, "StartCountDown", PhotonTargets.AllViaServer, false);
                }

                break;
        }
    }

    public override void OnMasterClientSwitched(PhotonPlayer newMasterClient)
    {
        base.OnMasterClientSwitched(newMasterClient);

        //we were most likely in race pre-start countdown 
        //and host left, so we start the race for everyone

        if (CurrentStage == Stage.COUNTDOWN && newMasterClient.isLocal)
        {
            StopAllCoroutines();
            PhotonNetwork.RPC(photonView, "OnRaceStart", PhotonTargets.AllViaServer, false);
        }
    }

    void OnCountdownUpdate(int timer)
    {
        (ui as MoneyPickupOnlineUI).countDownText.text = timer > 0 ? timer.ToString() : "GO";
    }

    IEnumerator CountDownCoroutine()
    {
        // a countdown

        int timer = 3;

        // Shows 3, 2, 1, GO about a second apart, then the master starts the race.
        while (timer >= 0)
        {
            OnCountdownUpdate(timer);
            yield return new WaitForSeconds(1);
            timer--;
        }

        // by the end the countdown finishes we start the race
        if (PhotonNetwork.player.isMasterClient)
            PhotonNetwork.RPC(photonView, "OnRaceStart", PhotonTargets.AllViaServer, false);
    }

    /// <summary>
    /// Money is counted only on the picking client. The item's index is broadcast so every client
    /// hides the same item.
    /// </summary>
    void OnItemPickedUp(WorldPickupItem item)
    {
        //disallow picking up non-exitent items
        if (!Started || Finished)
            return;

        //find item
        int indexOfItem = items.IndexOf(item);

        //if item is money pickup then add money 
        if (item is MoneyPickup)
            CurrentReward += (item as MoneyPickup).money;

        audio.Play();
        PhotonNetwork.RPC(photonView, "OnItemPickedUp", PhotonTargets.AllViaServer, false, indexOfItem);
    }

    //called be RPC
    [PunRPC]
    void OnItemPickedUp(int index)
    {
        // Rejects indices outside the list, including the -1 IndexOf returns for an unknown item.
        if (index < 0 || index >= items.Count)
            return;

        items[index].gameObject.SetActive(false);
    }

    protected override void OnMissionDisable()
    {

    }

    protected override void OnMissionReset()
    {
        //reset reward pickup
        CurrentReward = 0;

        // set all items back to active
        foreach (WorldPickupItem item in items)
            item.gameObject.SetActive(true);
    }

    protected override void OnReward()
    {
        // show reward to player
        if (ui.finalReward)
            ui.finalReward.text = CurrentReward.ToString();

        // award player with money
        if (money)
            money.AddMoney(CurrentReward);
    }

    private void FixedUpdate()
    {
        //enable handbrake on other car during countdown

        if (Started && CurrentStage != Stage.PLAYING && racePlayerCar != null)
        {
            racePlayerCar.controller.handbrakeInput = 1;
        }
    }

    void CreateNetworkPlayer()
    {
        // create network player game object and setup everything needed
        // for it to function properly

        playerCar = gameController.CurrentCar.enterExit;

        Transform spawnpoint = spawn.points[playerSpawnPosition];

        GameObject carObject = CarSettings.Instance.FindCarById(GameState.DefaultCar).InstantiateGameModel(spawnpoint.position, spawnpoint.rotation, null, true);
        racePlayerCar = new CarManager.Car(carObject);

        // Exit the current car before hiding it, then enter the race car, so enter and exit events
        // stay paired.
        if (playerCar.isPlayerIn)
            GlobalEvents.OnPlayerInCarStateChanged(false, playerCar);

        playerCar.gameObject.SetActive(false);

        GlobalEvents.OnPlayerInCarStateChanged(true, racePlayerCar.enterExit);

        var tuning = racePlayerCar.controller.GetComponent<TuningController>();
        tuning.Initialize();
        tuning.Load();

        racePlayerCar.controller.useDamage = GameSettings.Instance.DamageEnabled;
    }

    void DestroyNetworkPlayer()
    {
        // destroy network player 

        if (racePlayerCar != null)
        {
            playerCar.transform.SetPositionAndRotation(racePlayerCar.controller.transform.position, racePlayerCar.controller.transform.rotation);

            GlobalEvents.OnPlayerInCarStateChanged(false, racePlayerCar.enterExit);
            Destroy(racePlayerCar.controller.gameObject);

            playerCar.gameObject.SetActive(true);
            GlobalEvents.OnPlayerInCarStateChanged(true, playerCar);

            // Cleared so a second call does nothing.
            racePlayerCar = null;
        }
    }

    // different networking events
    
    void GlobalEvents_onRestartPressed()
    {
        // Leaves the match when the mission is abandoned through restart.
        if (PhotonNetwork.connected)
            Disconnect();
    }

    private void GlobalEvents_onIntentToSwitchScene(int arg)
    {
        if (PhotonNetwork.connected)
            Disconnect();
    }
}
