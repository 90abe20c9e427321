/*
 * Builds every scene and car prefab in code. Register maps build indices 0 to 3 to builder methods
 * and the prefab paths to Car. Each builder creates objects through the Node and Panel helpers and
 * wires fields and listeners directly. Menu builds the garage and settings screens; City and Arena
 * first call Driving for the player, cameras, canvases and HUD, then add missions through Mission
 * and MissionScreen. The layer constants tie colliders to the masks that the triggers test.
 */
using LocalizationWizard;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scenes and prefabs the engine would load from its scene files: the game's components with
/// their inspector values and wiring. Art is a blank placeholder.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Layer numbers given to the player body in Driving and to car bodies in Car; trigger masks
    /// test against them.
    /// </summary>
    public const int PlayerLayer = 8;
    public const int CarLayer = 9;
    /// <summary>
    /// Bits 8 and 9 set: 256 + 512 = 768, so a trigger with this mask reacts to either the player
    /// or a car.
    /// </summary>
    const int PlayerOrCar = (1 << PlayerLayer) | (1 << CarLayer);

    public static void Register()
    {
        // Index order matters: Host loads 0, the level toggles carry 1 and 2, and Zone points at
        // 3.
        SceneManager.AddToBuild(0, Menu);
        SceneManager.AddToBuild(1, City);
        SceneManager.AddToBuild(2, Arena);
        // Scene 3 is a single rendered object, loaded and unloaded by City's zones.
        SceneManager.AddToBuild(3, () => Node("ZoneHouse", null, new Vector3(30, 0, -60)).AddComponent<Renderer>());
        // All three prefabs share the Car builder; only the pickup randomizes its radio, and only
        // the police car keeps its siren active.
        Resources.AddPrefab("Cars/Sedan", () => Car("sedan", false));
        Resources.AddPrefab("Cars/Pickup", () => Car("pickup", true));
        Resources.AddPrefab("Cars/Police", () => Car("police", false));
        // The indicator clip lives on the shared settings instance, so every car uses the same
        // clip.
        RCC_Settings.Instance.indicatorClip = Clip("indicator", 0.1f);
    }

    static void Menu()
    {
        var playGames = Node("PlayGames");
        playGames.AddComponent<PlayGamesInstance>();
        playGames.AddComponent<PlayGamesAchievements>();
        // version_format is the id that the Version label at the bottom of this method uses as its
        // formatId, with Application.version as the argument.
        Localization(("version_format", "Version {0}"));
        Node("GameTimer").AddComponent<GameTimer>();
        var garage = Node("Garage").AddComponent<MenuCarManager>();
        garage.carPlace = Node("CarPlace", garage.transform).transform;

        Transform canvas = Canvas("Canvas").transform;
        var menu = Panel("Garage", canvas).AddComponent<MainMenuUI>();
        menu.carToggleGroup = Panel("Cars", menu.transform).AddComponent<ToggleGroup>();
        // Three car toggles share one ToggleGroup; each holder points at its own Toggle and its
        // own visible Default group.
        for (int i = 0; i < 3; i++)
        {
            var holder = Toggle("Car" + i, menu.carToggleGroup.transform, menu.carToggleGroup).gameObject.AddComponent<CarToggleHolder>();
            holder.toggle = holder.GetComponent<Toggle>();
            holder.defaultCarCheckmark = Group("Default", holder.transform, true);
        }
        // The menu keeps GUIGroups on these controls rather than the controls themselves; the
        // Tuning button gets no listener.
        menu.selectCarButton = Button("Select", menu.transform, garage.MarkCarAsDefault).gameObject.AddComponent<GUIGroup>();
        menu.buyCarLabel = Label("BuyLabel", menu.transform, "Buy").gameObject.AddComponent<GUIGroup>();
        menu.tuningButton = Button("Tuning", menu.transform, null).gameObject.AddComponent<GUIGroup>();

        var levels = Panel("Levels", canvas).AddComponent<LevelSelection>();
        var levelGroup = levels.gameObject.AddComponent<ToggleGroup>();
        // Each level toggle's number equals the build index from Register (City 1, Arena 2); only
        // Arena is marked online.
        levels.startButton = Button("Start", levels.transform, levels.LoadSelectedLevel);
        var city = Toggle("City", levels.transform, levelGroup).gameObject.AddComponent<LevelSelectionToggle>();
        city.level = 1;
        var arena = Toggle("Arena", levels.transform, levelGroup).gameObject.AddComponent<LevelSelectionToggle>();
        arena.level = 2;
        arena.online = true;

        Transform settings = Panel("Settings", canvas).transform;
        var controls = Panel("Controls", settings).AddComponent<ControlsTypeSettings>();
        var controlsGroup = controls.gameObject.AddComponent<ToggleGroup>();
        // The control-type toggles share one group and get no listeners here.
        foreach (string name in new[] { "Accelerometer", "Arrows", "SteeringWheel" })
            Toggle(name, controls.transform, controlsGroup);
        var sensitivity = Panel("Sensitivity", settings).AddComponent<SentsivitySettings>();
        sensitivity.fpsLook = Panel("Look", sensitivity.transform).AddComponent<Slider>();
        sensitivity.carControls = Panel("Car", sensitivity.transform).AddComponent<Slider>();
        // A null controller means the Menu's setting toggles only store their values; nothing
        // reapplies them at once.
        GameSettingToggles(settings, null);

        var rater = Panel("Rater", canvas).AddComponent<AppRater>();
        Button("RateUs", rater.transform, rater.Show);
        rater.mainUI = Group("Rating", rater.transform, false);
        for (int stars = 1; stars <= 5; stars++)
        {
            // Copying to a local gives each lambda its own value; capturing stars directly would
            // hand every button 6, the loop's final value.
            int rating = stars;
            Button("Star" + stars, rater.mainUI.transform, () => rater.OnRatingChanged(rating));
        }
        rater.emailButton = Button("Email", rater.mainUI.transform, rater.SendEmail);
        rater.rateButton = Button("Rate", rater.mainUI.transform, rater.OpenMarketPage);
        // Email and Rate start inactive inside a Rating group that is itself hidden.
        rater.emailButton.gameObject.SetActive(false);
        rater.rateButton.gameObject.SetActive(false);
        Button("Close", rater.mainUI.transform, rater.Hide);

        var games = Panel("PlayGames", canvas).AddComponent<PlayGamesInstanceHelper>();
        games.connectedLeaderboard = "YOUR_LEADERBOARD_ID_DESERT_RACE";
        Button("Achievements", games.transform, games.ShowAchievements);
        Button("Leaderboards", games.transform, games.ShowLeaderboards);
        Button("DesertRace", games.transform, games.ShowLeaderboard);

        // The help group starts visible under the id "garage_help"; GotIt marks it viewed.
        var help = Group("Help", canvas, true).gameObject.AddComponent<HelpIndicator>();
        help.id = "garage_help";
        Button("GotIt", help.transform, help.MarkViewed);
        var version = Label("Version", canvas).gameObject.AddComponent<LocalizedFormatText>();
        version.formatId = "version_format";
        version.arg = Application.version;
        Label("Loading", canvas).gameObject.AddComponent<DotAnimationText>();
    }

    static void City()
    {
        // The three ids match the text id fields set on the ATM mission below.
        Localization(("atm_target", "Steal the ATM"), ("trailer_target", "Hook up the trailer"), ("destination_target", "Bring the ATM to the garage"));
        // Driving supplies the HUD, the on-foot canvas and the Money that every mission in this
        // scene shares.
        Driving(out Transform hud, out Transform fps, out Money money);
        MissionUI ui = MissionScreen<MissionUI>(hud);

        // The weapon spot's thumb button sits on the on-foot canvas, and its bat is parented to
        // the spot.
        var thumb = Node("WeaponSpot", null, new Vector3(5, 0, 5)).AddComponent<WeaponThumb>();
        thumb.button = ThumbButton("TakeWeapon", fps);
        thumb.weapon = Bat(thumb.transform);
        var weapons = Panel("Weapon", fps).AddComponent<WeaponUI>();
        weapons.ui = Group("Panel", weapons.transform, false);
        weapons.fireImage = Panel("Icon", weapons.ui.transform).AddComponent<Image>();
        Button("Fire", weapons.ui.transform, weapons.OnFirePressed);
        var drowning = Panel("Drowning", fps).AddComponent<DrowningUI>();
        drowning.ui = Group("Panel", drowning.transform, false);
        drowning.drowningImage = Panel("Fill", drowning.ui.transform).AddComponent<Image>();
        drowning.timerText = Label("Timer", drowning.ui.transform);

        var station = Node("GasStation", null, new Vector3(0, 0, 30)).AddComponent<GasStation>();
        // The pump is a 6x3x6 trigger; its listeners pass only colliders on the car layer to the
        // station, true on entry and false on exit.
        var pump = Node("Pump", station.transform).AddComponent<ColliderEventTrigger>();
        Box(pump.gameObject, new Vector3(6, 3, 6), true);
        // The pump's layer meets only cars.
        pump.onEnter.AddListener(c => { if (c.gameObject.layer == CarLayer) station.OnCarInPlace(true); });
        pump.onExit.AddListener(c => { if (c.gameObject.layer == CarLayer) station.OnCarInPlace(false); });
        // The payment dialog starts inactive; the station's refuelling event shows and hides it.
        var payment = Panel("PaymentDialog", hud, false).AddComponent<GasStationPaymentDialog>();
        payment.priceText = Label("Price", payment.transform);
        Button("Pay", payment.transform, payment.OnButtonClick);
        station.onRefuellingStateChanged.AddListener(payment.SetVisible);
        Pickup<PoliceBlinkerPickup>("PoliceBlinker", new Vector3(-20, 0, 0));
        // A 2x2x2 static pickup worth 500 that the player or a car can collect.
        Pickup<MoneyPickup>("Cash", new Vector3(-20, 0, 10)).money = 500;

        var lights = Node("StreetLights").AddComponent<StreetLightsController>();
        var lamp = Node("Lamp", lights.transform, new Vector3(0, 0, -50));
        lamp.AddComponent<Renderer>();
        var flare = Node("Flare", lamp.transform, new Vector3(0, 5, 0)).AddComponent<StreetLightFlare>();
        // The flare sits 5 units above the lamp, with its distance limit set to 100.
        flare.maxDistance = 100f;

        // Both zones target scene 3, whose object sits at (30, 0, -60), just past the load zone at
        // z -30.
        Zone("LoadZone", new Vector3(30, 0, -30), AdditionalSceneZone.ZoneType.LOAD);
        Zone("UnloadZone", new Vector3(40, 0, -30), AdditionalSceneZone.ZoneType.UNLOAD);
        var gate = Node("Gate", null, new Vector3(-40, 0, -30)).AddComponent<InteractiveTransformOpener>();
        Box(gate.gameObject, new Vector3(6, 4, 6), true);
        // 1 << 9 = 512, so only cars open the gate; the door's open rotation is 90 degrees around
        // Y.
        gate.mask = 1 << CarLayer;
        var door = Node("Door", gate.transform).AddComponent<InteractiveTransform>();
        door.openRotation = new Vector3(0, 90, 0);
        gate.transforms = new[] { door };
        var water = Node("Water", null, new Vector3(-60, 0, 0)).AddComponent<DrowningController>();
        Box(water.gameObject, new Vector3(10, 4, 10), true);
        // 1 << 8 = 256, so only the player body counts for drowning.
        water.mask = 1 << PlayerLayer;
        // One AudioSource plays the break clip for both the barrel and the glass.
        var breakAudio = Node("BreakAudio").AddComponent<AudioSource>();
        Breakable<Brokable>("Barrel", null, new Vector3(20, 0, 20), breakAudio, true);

        // An end distance of 40 places the End trigger at local (40, 0, 0); Find("End") below
        // relies on Mission having created it, which happens only for end > 0.
        var atm = Mission<StealingATM>("StealingATM", "stealing_atm", new Vector3(100, 0, 0), ui, money, 40);
        atm.missionTime = 120;
        atm.atmTargetTextId = "atm_target";
        atm.trailerTargetTextId = "trailer_target";
        atm.destinationTargetTextId = "destination_target";
        atm.trailer = Node("Trailer", atm.transform, new Vector3(10, 0, 0)).AddComponent<Trailer>();
        Box(atm.trailer.gameObject, new Vector3(2, 2, 2), true);
        Node("Thumb", atm.trailer.transform).AddComponent<InteractiveThumb>();
        // The slot sits half a unit up and 2 units behind the trailer's origin.
        atm.stealedAtmContainer = Node("AtmSlot", atm.trailer.transform, new Vector3(0, 0.5f, -2)).transform;
        atm.atm = Node("ATM", atm.transform, new Vector3(20, 0, 0)).AddComponent<InteractiveTransform>();
        Node("Thumb", atm.atm.transform).AddComponent<ButtonThumb>().button = ThumbButton("LoadATM", hud);
        atm.endTrigger = atm.transform.Find("End");

        Mission<MultiplayerRace>("Race", "race_desert", new Vector3(0, 0, 100), ui, money, 50).missionTime = 60;
        Mission<GirlMission>("Girl", "girl", new Vector3(-100, 0, 0), ui, money, 30);
        // An end of 0 makes Mission skip the End trigger for this mission.
        var transport = Mission<ObjectTransportationMission>("Transport", "transport", new Vector3(0, 0, -100), ui, money, 0);
        // ownFragments is false, so the glass fragments go in a container beside it under the
        // Transport mission; the group holds two boxes at local z 0 and 2.
        var glass = Breakable<BrokableGlassGroup>("Glass", transport.transform, new Vector3(10, 0, 0), breakAudio, false);
        glass.group = Node("Objects", transport.transform, new Vector3(12, 0, 0)).AddComponent<TransportableObjectsGroup>();
        glass.group.objects = new TransportableObject[2];
        for (int i = 0; i < 2; i++)
        {
            var item = Node("Box" + i, glass.group.transform, new Vector3(0, 0, 2 * i)).AddComponent<TransportableObject>();
            Node("Model", item.transform);
            Node("Thumb", item.transform).AddComponent<ButtonThumb>().button = ThumbButton("TakeBox" + i, hud);
            glass.group.objects[i] = item;
        }
    }

    static void Arena()
    {
        Localization(("disconnected_title", "Connection lost"), ("disconnected_message", "You left the race."));
        // This scene has no on-foot screens of its own, so the on-foot canvas is discarded.
        Driving(out Transform hud, out _, out Money money);
        var ui = MissionScreen<MoneyPickupOnlineUI>(hud);
        ui.countDownUI = Group("Countdown", ui.transform, false);
        ui.countDownText = Label("Text", ui.countDownUI.transform);
        ui.currentRewardText = Label("CurrentReward", ui.transform);

        var online = Panel("Online", hud).AddComponent<OnlineMissionUI>();
        online.nicknameUI = Group("Nickname", online.transform, false);
        // The nickname is read once, when the scene is built.
        Label("Name", online.nicknameUI.transform, GameState.Nickname);
        Button("Exit", online.transform, online.OnExitMission);

        var popup = Panel("Popup", hud).AddComponent<UIPopup>();
        popup.popup = Group("Panel", popup.transform, false);
        popup.title = Label("Title", popup.popup.transform);
        popup.message = Label("Message", popup.popup.transform);

        var race = Mission<MoneyPickupOnline>("MoneyTrial", "money_trial", Vector3.zero, ui, money, 120);
        // Mission puts Start at the origin; this moves it 10 units forward after creation.
        race.transform.Find("Start").localPosition = new Vector3(0, 0, 10);
        race.missionTime = 60;
        race.disconnectedTitleId = "disconnected_title";
        race.disconnectedMessageId = "disconnected_message";
        race.gameObject.AddComponent<AudioSource>().clip = Clip("coin", 0.5f);
        var spawn = Node("Spawn", race.transform).AddComponent<SpawnPoints>();
        // A single spawn point, 50 units ahead of the race origin.
        spawn.points.Add(Node("P1", spawn.transform, new Vector3(0, 0, 50)).transform);
        for (int i = 1; i <= 3; i++)
        {
            // For i = 1 to 3 the items sit at z 70, 80 and 90 and are worth 100, 200 and 300, and
            // only cars collect them.
            var item = Node("Money" + i, race.transform, new Vector3(0, 0, 60 + 10 * i)).AddComponent<MoneyPickupOnlineItem>();
            Box(item.gameObject, new Vector3(2, 2, 2), true);
            item.mask = 1 << CarLayer;
            item.money = 100 * i;
        }
    }

    /// <summary>What both driving scenes hold: the controller, the player, the car camera and the
    /// on-foot, in-car and HUD screens.</summary>
    static void Driving(out Transform hud, out Transform fps, out Money money)
    {
        // The player body is a solid 0.6x1.8x0.6 box on the player layer, the layer that the water
        // and trigger masks look for.
        var player = Node("Player");
        player.layer = PlayerLayer;
        Box(player, new Vector3(0.6f, 1.8f, 0.6f), false);
        player.AddComponent<CharacterMotor>();
        var motor = player.AddComponent<FPSController>();
        motor.FPSmain = player.transform;
        player.AddComponent<FPSInputController>().FPSmotor = motor;
        Node("Camera", player.transform, new Vector3(0, 1.6f, 0)).AddComponent<Camera>();
        Bat(Node("WeaponHolder", player.transform).AddComponent<WeaponHolder>().transform);
        var carCamera = Node("CarCamera");
        carCamera.AddComponent<RCC_Camera>();
        carCamera.AddComponent<Camera>();
        // The input object hangs under the car camera rather than the player.
        Node("Input", carCamera.transform).AddComponent<PlayerBehaviour>();

        var onFoot = Canvas("FPSCanvas").AddComponent<FPSCanvas>();
        fps = onFoot.transform;
        Button("GetIn", fps, onFoot.OnGetInCar);
        var inCar = Canvas("CarCanvas").AddComponent<CarCanvas>();
        Button("GetOut", inCar.transform, inCar.OnGetOutOfCar);
        // The controller wakes after the player and the screens, so the weapon holder finds the
        // weapon screen before the controller hides it; the car after the controller, whose maps
        // its icon takes.
        var game = Node("GameController").AddComponent<GameController>();
        var cars = Node("CarManager").AddComponent<CarManager>();
        cars.carSpawn = Node("CarSpawn", cars.transform).transform;
        money = Node("Money").AddComponent<Money>();

        // With allowSwitchOff all three indicator toggles can be off together; the blinkers and
        // emergency exclude each other, while lights, siren and horn are independent.
        var indicators = inCar.gameObject.AddComponent<ToggleGroup>();
        indicators.allowSwitchOff = true;
        Toggle("Lights", inCar.transform, null, game.OnLightsEnabled);
        Toggle("LeftBlinker", inCar.transform, indicators, game.OnLeftBlinkerEnabled);
        Toggle("RightBlinker", inCar.transform, indicators, game.OnRightBlinkerEnabled);
        Toggle("Emergency", inCar.transform, indicators, game.OnEmergencyEnabled);
        Toggle("Siren", inCar.transform, null, game.OnSirenEnabled);
        Toggle("Horn", inCar.transform, null, game.OnHornEnabled);
        var gasoline = Panel("Gasoline", inCar.transform).AddComponent<GasolineUI>();
        gasoline.level = Panel("Level", gasoline.transform).AddComponent<Image>();

        hud = Canvas("HUD").transform;
        // The pause screen is created active; the existing comment below explains why that
        // matters.
        var pauseScreen = Panel("PauseScreen", hud);
        // Wakes after the pause screen, so its setting toggles hand every listener the stored
        // settings before the pause hides them.
        var pause = Node("GamePause", hud).AddComponent<GamePause>();
        pause.audioVolumeAtPause = 0.2f;
        pause.pauseUI = (RectTransform)pauseScreen.transform;
        Button("Pause", hud, () => pause.SetPause(true));
        Button("Resume", pauseScreen.transform, () => pause.SetPause(false));
        Button("Restart", pauseScreen.transform, GlobalEvents.OnRestartPressed);
        // The Menu button unpauses before asking for scene 0, so the game does not reach the menu
        // still paused.
        Button("Menu", pauseScreen.transform, () =>
        {
            pause.SetPause(false);
            GlobalEvents.OnIntentToSwitchScene(0);
        });
        // Passing the controller makes these setting toggles reapply settings, unlike the Menu's.
        GameSettingToggles(pauseScreen.transform, game);

        var map = Panel("Minimap", hud).AddComponent<InteractiveMap>();
        map.maskRect = (RectTransform)map.transform;
        map.maskRect.sizeDelta = new Vector2(200, 200);
        // The same rect serves as both the minimap and the container for icons.
        map.minimapRect = map.container = (RectTransform)Panel("World", map.transform).transform;
        map.positionRect = (RectTransform)Panel("PlayerIcon", map.transform).transform;
        // Two reference pairs tie world corners (-500, -500) and (500, 500) to map points (-250,
        // -250) and (250, 250).
        map.bottomLeft = MapPoint("BottomLeft", map.minimapRect, new Vector3(-500, 10, -500), new Vector3(-250, -250));
        map.topRight = MapPoint("TopRight", map.minimapRect, new Vector3(500, 10, 500), new Vector3(250, 250));
        // The template's parent is inactive, so the icon template is never shown itself.
        map.objectTemplate = Panel("Icon", Panel("Templates", map.transform, false).transform);
        map.objectTemplate.AddComponent<Image>();
        Button("ZoomIn", hud, map.ZoomIn);
        Button("ZoomOut", hud, map.ZoomOut);
    }

    /// <summary>A car prefab; the inspector values differ only in the radio's order and the police
    /// car's own siren.</summary>
    static GameObject Car(string id, bool randomRadio)
    {
        var car = Node(id);
        // The car layer is what the gate, pump and money-item masks match.
        car.layer = CarLayer;
        Box(car, new Vector3(2, 1.5f, 4.5f), false);
        car.AddComponent<RCC_CarControllerV3>();
        car.AddComponent<CarBehaviour>();
        car.AddComponent<TuningController>();
        car.AddComponent<Gasoline>();
        car.AddComponent<RCC_EnterExitCar>().getOutPosition = Node("GetOut", car.transform, new Vector3(-1.5f, 0, 0)).transform;
        car.AddComponent<CarMapProjectable>().icon = Resources.Load<Sprite>("Icons/Car");
        car.AddComponent<Odometer>().carId = id;

        Sound(Node("Horn", car.transform), Clip("horn", 1)).gameObject.AddComponent<Horn>();
        var siren = Node("Siren", car.transform).AddComponent<Siren>();
        // Every car has a siren, but only the police car's is active; its clip and children are
        // set up either way.
        siren.gameObject.SetActive(id == "police");
        siren.hornClip = Clip("siren", 2);
        // The siren's sound shares the siren clip and loops.
        AudioSource sirenSound = Sound(Node("Sound", siren.transform), siren.hornClip);
        sirenSound.loop = true;
        sirenSound.gameObject.AddComponent<Horn>();
        var blinker = Node("Blinker", siren.transform).AddComponent<PoliceBlinker>();
        Node("Red", blinker.transform).AddComponent<Light>().intensity = 0;
        Node("Blue", blinker.transform).AddComponent<Light>().intensity = 0;

        var body = Node("Body", car.transform).AddComponent<Renderer>();
        // Material slots: 0 uses the color-mask shader, and 1 and 2 are the slots that the
        // emission and brake light address below.
        body.sharedMaterials = new[] { new Material(Shader.Find("ColorMask/Standard")), new Material(Shader.Find("Standard")), new Material(Shader.Find("Standard")) };
        body.gameObject.AddComponent<CarChasisRenderer>();
        var emission = body.gameObject.AddComponent<RCC_LightEmission>();
        emission.material = 1;
        // Headlights at x ±0.8 and indicators at x ±0.9, all 2 units forward and 0.5 up, start
        // dark.
        foreach (var (name, type, x) in new[] { ("HeadLightL", RCC_LightType.HeadLight, -0.8f), ("HeadLightR", RCC_LightType.HeadLight, 0.8f), ("IndicatorL", RCC_LightType.Indicator, -0.9f), ("IndicatorR", RCC_LightType.Indicator, 0.9f) })
        {
            var light = Node(name, car.transform, new Vector3(x, 0.5f, 2)).AddComponent<RCC_LightGeneric>();
            light.lightType = type;
            light.gameObject.AddComponent<Light>().intensity = 0;
            light.gameObject.AddComponent<LensFlare>().brightness = 0;
        }
        // Find("HeadLightL") needs the loop above to have created it; the emission on material 1
        // follows that headlight.
        emission.lightConfigs = new[] { new RCC_LightEmission.LightConfig { sharedLight = car.transform.Find("HeadLightL").GetComponent<RCC_LightBase>(), color = WhiteFade() } };
        var brake = Node("BrakeLight", car.transform, new Vector3(0, 0.5f, -2)).AddComponent<RCC_Light>();
        brake.lightType = RCC_LightType.BrakeLight;
        // The brake light brightens body material slot 2, fading from black to white.
        brake.emitRenderers = new[] { new RCC_Light.EmissiveRenderer { renderer = body, material = 2, color = WhiteFade() } };
        Paintable<CarWheelRenderer>("Wheels", car.transform);
        Paintable<CarToneRenderer>("Glass", car.transform);

        var radio = Node("Radio", car.transform).AddComponent<MusicPlayer>();
        radio.randomize = randomRadio;
        radio.playlist = new[] { Clip("track1", 180), Clip("track2", 200), Clip("track3", 150) };
        var dashboard = Panel("Dashboard", car.transform);
        dashboard.AddComponent<Canvas>();
        Node("Thumb", radio.transform).AddComponent<ButtonThumb>().button = ThumbButton("Radio", dashboard.transform);
        var door = Node("DoorFL", car.transform, new Vector3(-1, 0, 1)).AddComponent<CarPart>();
        door.type = CarPartType.DOOR_FL;
        // The front-left door opens 70 degrees around Y, negative direction.
        door.GetComponent<InteractiveCarPart>().openRotation = new Vector3(0, -70, 0);
        door.gameObject.AddComponent<CarDoorHolder>();
        // The door and radio thumbs share the car's own dashboard canvas.
        Node("Thumb", door.transform).AddComponent<ButtonThumb>().button = ThumbButton("DoorFL", dashboard.transform);
        return car;
    }

    /// <summary>
    /// The start trigger is a 4x4x4 box at the mission origin. When end is above zero, a 6x4x6 End
    /// trigger is placed end units along local X and marked as the task end; both triggers react to
    /// the player or a car.
    /// </summary>
    static T Mission<T>(string name, string id, Vector3 position, MissionUI ui, Money money, float end) where T : Mission
    {
        var mission = Node(name, null, position).AddComponent<T>();
        mission.missionID = id;
        mission.ui = ui;
        mission.money = money;
        mission.targetMarker = Node("Marker", mission.transform).AddComponent<MapProjectable>();
        Trigger<MissionTrigger>("Start", mission.transform, Vector3.zero, new Vector3(4, 4, 4)).mask = PlayerOrCar;
        if (end > 0)
        {
            var finish = Trigger<MissionTrigger>("End", mission.transform, new Vector3(end, 0, 0), new Vector3(6, 4, 6));
            finish.type = MissionTrigger.Type.TASK_END;
            finish.mask = PlayerOrCar;
        }
        return mission;
    }

    /// <summary>
    /// The offer, finish and fail groups start hidden; both OK buttons exit the mission.
    /// </summary>
    static T MissionScreen<T>(Transform hud) where T : MissionUI
    {
        var ui = Panel("Mission", hud).AddComponent<T>();
        ui.startUI = Group("Offer", ui.transform, false);
        ui.reward = Label("Reward", ui.startUI.transform);
        Button("Start", ui.startUI.transform, ui.OnStartMission);
        ui.timer = Label("Timer", ui.transform);
        ui.targetText = Label("Target", ui.transform);
        ui.finishUI = Group("Finish", ui.transform, false);
        ui.finalReward = Label("Reward", ui.finishUI.transform);
        Button("OK", ui.finishUI.transform, ui.OnExitMission);
        ui.failUI = Group("Fail", ui.transform, false);
        Button("OK", ui.failUI.transform, ui.OnExitMission);
        return ui;
    }

    /// <summary>
    /// Each toggle stores its value under its preferences tag; with a null controller nothing else
    /// is attached.
    /// </summary>
    static void GameSettingToggles(Transform parent, GameController game)
    {
        foreach (var (name, tag) in new[] { ("Damage", GameSettings.DAMAGE_TAG), ("ManualTransmission", GameSettings.MANUAL_TRANSMISSION_TAG) })
        {
            Toggle toggle = Toggle(name, parent, null);
            toggle.gameObject.AddComponent<SettingsToggle>().prefsTag = tag;
            // Applied a frame later, once the SettingsToggle has stored the new value.
            if (game)
                toggle.onValueChanged.AddListener(value => CoroutineUtility.Do(game, game.OnUpdateGameSettings));
        }
    }

    /// <summary>A prop whose fragments are its own children, or sit in a container beside it.</summary>
    static T Breakable<T>(string name, Transform parent, Vector3 position, AudioSource audio, bool ownFragments) where T : Brokable
    {
        // Every breakable is a 1x1x1 solid box using the shared audio source and a one-second
        // break clip.
        var brokable = Node(name, parent, position).AddComponent<T>();
        Box(brokable.gameObject, Vector3.one, false);
        brokable.audio = audio;
        brokable.clip = Clip("break", 1);
        // When ownFragments is false, the conditional also stores the new container in
        // fragmentsContainer, placed at the same position under the same parent.
        Transform fragments = ownFragments ? brokable.transform : brokable.fragmentsContainer = Node(name + "Fragments", parent, position).transform;
        for (int i = 0; i < 3; i++)
            Node("Fragment" + i, fragments, new Vector3(0, 0.3f * i, 0)).AddComponent<BrokenFragment>();
        return brokable;
    }

    static T Pickup<T>(string id, Vector3 position) where T : WorldPickupItem
    {
        // The id doubles as the object name.
        T pickup = Trigger<T>(id, null, position, new Vector3(2, 2, 2));
        pickup.id = id;
        pickup.isStatic = true;
        pickup.mask = PlayerOrCar;
        return pickup;
    }

    static void Zone(string name, Vector3 position, AdditionalSceneZone.ZoneType type)
    {
        var zone = Trigger<AdditionalSceneZone>(name, null, position, new Vector3(4, 4, 4));
        zone.type = type;
        // Index 3 is the scene that Register builds with ZoneHouse.
        zone.sceneIndex = 3;
        zone.mask = PlayerOrCar;
    }

    static T Trigger<T>(string name, Transform parent, Vector3 position, Vector3 size) where T : Component
    {
        var trigger = Node(name, parent, position).AddComponent<T>();
        Box(trigger.gameObject, size, true);
        return trigger;
    }

    static WeaponMeele Bat(Transform parent)
    {
        var bat = Node("Bat", parent).AddComponent<WeaponMeele>();
        bat.range = 2;
        // 1 means layer 0 only, so the bat hits neither the player nor cars.
        bat.mask = 1;
        bat.fireSound = Clip("swing", 0.3f);
        bat.hitSound = Clip("hit", 0.3f);
        bat.fireIcon = Resources.Load<Sprite>("Icons/Bat");
        Node("Model", bat.transform).AddComponent<Animator>();
        return bat;
    }

    static void Paintable<T>(string name, Transform parent) where T : RendererHolder
    {
        var holder = Node(name, parent).AddComponent<T>();
        holder.Renderer.sharedMaterials = new[] { new Material(Shader.Find("Standard")) };
    }

    static InteractiveMap.GPSPoint MapPoint(string name, Transform map, Vector3 world, Vector3 onMap)
    {
        // The world marker is a root object named "Map" plus the point name, separate from its map
        // panel.
        var point = new InteractiveMap.GPSPoint { pos3dTransform = Node("Map" + name, null, world).transform };
        point.pos2dTransform = (RectTransform)Panel(name, map).transform;
        point.pos2dTransform.localPosition = onMap;
        return point;
    }

    static InteractiveThumbButton ThumbButton(string name, Transform parent)
    {
        // Thumb buttons start inactive, and their Image is the button's picture.
        var button = Panel(name, parent, false).AddComponent<InteractiveThumbButton>();
        button.image = button.gameObject.AddComponent<Image>();
        return button;
    }

    static void Localization(params (string id, string text)[] texts)
    {
        // Each call adds its own Localization object, so a scene with two calls would hold two
        // managers.
        var localization = Node("Localization").AddComponent<TextLocalizationManager>();
        foreach (var (id, text) in texts)
            localization.texts.Add(new TextLocalizationManager.Entry { id = id, text = text });
    }

    static Gradient WhiteFade()
    {
        // Black at 0 and white at 1, so a light's color brightens with its level.
        return new Gradient { colorKeys = new[] { new GradientColorKey(Color.black, 0), new GradientColorKey(Color.white, 1) } };
    }

    static AudioSource Sound(GameObject go, AudioClip clip)
    {
        var source = go.AddComponent<AudioSource>();
        source.clip = clip;
        // These sources only play when triggered, not when they wake.
        source.playOnAwake = false;
        return source;
    }

    static AudioClip Clip(string name, float length)
    {
        return new AudioClip { name = name, length = length };
    }

    static void Box(GameObject go, Vector3 size, bool trigger)
    {
        // Reuses an existing collider, so a second call only resizes it and resets its trigger
        // flag.
        Collider box = go.GetComponent<Collider>() ?? go.AddComponent<Collider>();
        box.size = size;
        box.isTrigger = trigger;
    }

    static GameObject Node(string name, Transform parent = null, Vector3 position = default)
    {
        var go = new GameObject(name);
        // false keeps the local values; with a null parent the position is in world space.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = position;
        return go;
    }

    static GameObject Canvas(string name)
    {
        var canvas = new GameObject(name, typeof(RectTransform));
        canvas.AddComponent<Canvas>();
        return canvas;
    }

    static GameObject Panel(string name, Transform parent, bool active = true)
    {
        // Panels get a RectTransform and can start inactive, which hides them from Find and Show.
        var panel = new GameObject(name, typeof(RectTransform));
        panel.transform.SetParent(parent, false);
        panel.SetActive(active);
        return panel;
    }

    static GUIGroup Group(string name, Transform parent, bool visible)
    {
        return Panel(name, parent, visible).AddComponent<GUIGroup>();
    }

    static Button Button(string name, Transform parent, UnityAction onClick)
    {
        var button = Panel(name, parent).AddComponent<Button>();
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return button;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        var label = Panel(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Toggle Toggle(string name, Transform parent, ToggleGroup group, UnityAction<bool> onChanged = null)
    {
        var toggle = Panel(name, parent).AddComponent<Toggle>();
        toggle.targetGraphic = toggle.gameObject.AddComponent<Image>();
        // The toggle's own Image is its background, and a child Checkmark image shows the on
        // state.
        toggle.graphic = Panel("Checkmark", toggle.transform).AddComponent<Image>();
        // A null group leaves the toggle independent.
        if (group)
            toggle.group = group;
        if (onChanged != null)
            toggle.onValueChanged.AddListener(onChanged);
        return toggle;
    }
}
