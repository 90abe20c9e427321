/*
 * Drives the City level through the Play base class: each test loads a level, presses on-screen
 * controls or moves objects with text commands passed to Run, lets game time pass with wait, and
 * then checks scene objects, saved PlayerPrefs values and the log. Values stored in PlayerPrefs
 * before Level is called act as an earlier session's saves.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DrivingTests : Play
{
    /// <summary>
    /// Looked up on every use rather than kept, so a test that restarts the level still reaches the
    /// live minimap.
    /// </summary>
    private static InteractiveMap Map
    {
        get { return Find<InteractiveMap>("HUD/Minimap"); }
    }

    [Fact]
    public void TheDefaultCarStartsWithItsSavedTuningAndThePlayerBesideIt()
    {
        // Stored before the level loads so it acts as the sedan's saved tuning; colour index 1 for
        // both parts is what the body and wheel colours checked below are expected from.
        PlayerPrefs.SetString("sedan_tuning", "{\"ChasisColor\":1,\"WheelColor\":1}");
        Level("City");

        Transform car = Game.CurrentCar.controller.transform;
        Assert.Equal(new Color(0.8f, 0.1f, 0.1f), car.Find("Body").GetComponent<Renderer>().materials[0].GetColor("_RedColor"));
        Assert.Equal(new Color(0.9f, 0.8f, 0.1f), car.Find("Wheels").GetComponent<Renderer>().materials[0].color);
        Assert.Equal(new Color(0, 0, 0, 0.1f), car.Find("Glass").GetComponent<Renderer>().materials[0].color);
        // The player spawns on foot beside the car, so the get-in button is shown, the car screen
        // is not, and the minimap follows the player.
        Near(new Vector3(-3.5f, 0, -1.5f), Game.player.transform.position);
        Assert.True(Shown("FPSCanvas/GetIn"));
        Assert.False(Shown("CarCanvas"));
        Assert.Same(Game.fpsInput.FPSmotor.FPSmain, Map.target);
    }

    [Fact]
    public void APlayerWhoLeftInTheCarStartsInIt()
    {
        // A saved 1 under player_in_car makes the level start with the player already seated, the
        // on-foot player hidden and the minimap following the car camera.
        PlayerPrefs.SetInt("player_in_car", 1);
        Level("City");
        Assert.True(Game.CurrentCar.enterExit.isPlayerIn);
        Assert.True(Shown("CarCanvas/GetOut"));
        Assert.False(Shown("Player"));
        Assert.Same(Game.carCamera.transform, Map.target);
        // Moving the sedan to x 200, z -100 is expected to put the minimap position at (100, -50):
        // half the world distance, with world z on the map's y.
        Run("move Sedan(Clone) 200 0 -100", "wait 0.1");
        Near(new Vector3(100, -50), Map.positionRect.localPosition);
    }

    [Fact]
    public void GettingInAndOutSwitchesScreensMapAndSavedState()
    {
        Level("City");
        // The car's map icon is shown while the car stands empty and hidden once the player is
        // inside, when the minimap follows the icon's own transform rather than the car camera.
        var icon = Game.CurrentCar.controller.GetComponent<CarMapProjectable>();
        Assert.True(icon.IsProjected);

        Run("click FPSCanvas/GetIn");
        Assert.True(Shown("CarCanvas/GetOut"));
        Assert.False(Shown("FPSCanvas"));
        Assert.False(Shown("Player"));
        Assert.True(Shown("CarCamera"));
        Assert.False(icon.IsProjected);
        Assert.Same(icon.transform, Map.target);
        // Entering saves player_in_car as 1 and leaving saves 0, the value the previous test
        // starts from.
        Assert.Equal(1, PlayerPrefs.GetInt("player_in_car"));

        Run("click CarCanvas/GetOut");
        Assert.True(Shown("FPSCanvas/GetIn"));
        Assert.True(icon.IsProjected);
        Assert.Equal(0, PlayerPrefs.GetInt("player_in_car"));
        // On leaving, the player is placed at the car's getOutPosition.
        Near(Game.CurrentCar.enterExit.getOutPosition.position, Game.player.transform.position);
    }

    [Fact]
    public void InCarControlsDriveTheLightsBlinkersSirenAndHorn()
    {
        Level("City");
        // Lights and the left blinker are switched on, then 1.1 seconds of game time pass before
        // the lamps, emission colours and indicator sound are checked.
        Run("click FPSCanvas/GetIn", "toggle CarCanvas/Lights on", "toggle CarCanvas/LeftBlinker on", "wait 1.1");
        Transform car = Game.CurrentCar.controller.transform;
        Renderer body = car.Find("Body").GetComponent<Renderer>();
        Assert.True(car.Find("HeadLightL").GetComponent<Light>().intensity > 0.99f);
        Assert.Equal(1f, body.materials[1].GetColor("_EmissionColor").g, 3);
        Assert.Equal(0.4f, body.materials[2].GetColor("_EmissionColor").r, 3);
        Assert.Equal(1f, car.Find("IndicatorL").GetComponent<RCC_LightGeneric>().LightIntencity);
        Assert.Equal(0f, car.Find("IndicatorR").GetComponent<RCC_LightGeneric>().LightIntencity);
        Assert.True(car.Find("All Audio Sources/Indicator Sound AudioSource").GetComponent<AudioSource>().isPlaying);

        // Switching Emergency on turns the left blinker toggle off and sets all indicators, so the
        // right one lights as well; switching it off leaves no indicator on.
        Run("toggle CarCanvas/Emergency on", "wait 0.1");
        Assert.False(Find<Toggle>("CarCanvas/LeftBlinker").isOn);
        Assert.Equal(RCC_CarControllerV3.IndicatorsOn.All, Game.CurrentCar.controller.indicatorsOn);
        Assert.Equal(1f, car.Find("IndicatorR").GetComponent<RCC_LightGeneric>().LightIntencity);
        Run("toggle CarCanvas/Emergency off");
        Assert.Equal(RCC_CarControllerV3.IndicatorsOn.Off, Game.CurrentCar.controller.indicatorsOn);

        // Without the police pickup the siren stays inactive and silent even with its toggle on,
        // while the horn toggle plays the horn and switching it off stops it.
        Run("toggle CarCanvas/Siren on", "toggle CarCanvas/Horn on", "wait 0.1");
        Assert.False(Game.CurrentCar.siren.Active);
        Assert.False(car.Find("Siren/Sound").GetComponent<AudioSource>().isPlaying);
        Assert.True(Game.CurrentCar.horn.source.isPlaying);
        Run("toggle CarCanvas/Horn off");
        Assert.False(Game.CurrentCar.horn.source.isPlaying);
    }

    [Fact]
    public void ThePoliceBlinkerPickupLendsTheHornTheSirenFor300Seconds()
    {
        Level("City");
        // Moving the sedan 20 units along negative x reaches the pickup, which swaps the horn clip
        // for the siren's hornClip and logs the police achievement id.
        Run("click FPSCanvas/GetIn", "move Sedan(Clone) -20 0 0", "wait 0.1");
        Assert.Same(Game.CurrentCar.siren.hornClip, Game.CurrentCar.horn.source.clip);
        Assert.Contains("YOUR_ACHIEVEMENT_ID_POLICE", Log);
        AudioSource siren = Game.CurrentCar.siren.transform.Find("Sound").GetComponent<AudioSource>();
        Run("toggle CarCanvas/Siren on", "wait 0.1");
        Assert.True(Game.CurrentCar.siren.transform.Find("Blinker").GetComponent<PoliceBlinker>().enabled);
        Assert.True(siren.isPlaying);

        // After 299 of the 300 seconds the siren clip is still lent; one more second restores the
        // clip named horn and deactivates the siren object, whose sound then stays silent even
        // when its toggle is switched off and on.
        Run("wait 299");
        Assert.Same(Game.CurrentCar.siren.hornClip, Game.CurrentCar.horn.source.clip);
        Run("wait 1");
        Assert.Equal("horn", Game.CurrentCar.horn.source.clip.name);
        Assert.False(Game.CurrentCar.siren.gameObject.activeSelf);
        Run("toggle CarCanvas/Siren off", "toggle CarCanvas/Siren on");
        Assert.False(siren.isPlaying);
    }

    [Fact]
    public void PauseStopsTimeAndItsScreenRestartsOrLeaves()
    {
        Level("City");
        // Pausing sets the time scale to 0 and lowers the listener volume to 0.2; resuming
        // restores scale 1 and hides the pause screen.
        Run("click HUD/Pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0.2f, AudioListener.volume);
        Run("click HUD/PauseScreen/Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("HUD/PauseScreen"));

        // Losing focus pauses as well. Restart from that state reloads scene 1, destroys the old
        // controller (a destroyed Object converts to false) and resets the time scale.
        Run("focus off");
        Assert.True(GamePause.Paused);
        GameController before = Game;
        Run("click HUD/PauseScreen/Restart", "wait 0.1");
        Assert.Equal(1, Scene);
        Assert.False(before);
        Assert.Equal(1f, Time.timeScale);

        // Leaving for the menu, scene 0, restores both the time scale and the volume to 1.
        Run("click HUD/Pause", "click HUD/PauseScreen/Menu", "wait 0.1");
        Assert.Equal(0, Scene);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void TheMinimapPlacesIconsFromWorldPositionsZoomsAndDrags()
    {
        Level("City");
        Image carIcon = Map.container.GetComponentsInChildren<Image>().Single(i => i.sprite == Game.CurrentCar.controller.GetComponent<CarMapProjectable>().icon);
        IEnumerable<Vector3> icons = Map.container.GetComponentsInChildren<Image>().Select(i => i.transform.localPosition);
        Assert.Contains(icons, p => (p - new Vector3(50, 0)).magnitude < 0.01f);
        Run("move Sedan(Clone) 200 0 -100", "wait 0.1");
        Near(new Vector3(100, -50), carIcon.transform.localPosition);

        // Each zoom button is given half a second to settle: zooming in is expected to double the
        // factor to 2 and zooming out to bring it back to 1, checked to two decimals.
        Run("click HUD/ZoomIn", "wait 0.5");
        Assert.Equal(2f, Map.ZoomFactor, 2);
        Run("click HUD/ZoomOut", "wait 0.5");
        Assert.Equal(1f, Map.ZoomFactor, 2);
        float x = Map.offset.x;
        // Dragging the minimap 10 units to the right shifts its offset x by exactly that amount.
        Run("drag HUD/Minimap 10 0");
        Assert.Equal(x + 10, Map.offset.x, 3);
    }

    [Fact]
    public void DrivingIntoTheGasStationFillsTheTank()
    {
        Level("City");
        var gasoline = Game.CurrentCar.controller.GetComponent<Gasoline>();
        // The tank is set to 0.1 of full; walking the player into the station must not start
        // refuelling, and only driving the car in does.
        gasoline.gasoline = 0.1f;
        Run("move Player 0 0 30", "wait 0.5");
        Assert.False(Find<GasStation>("GasStation").CarInPlace);
        Assert.Equal(0.1f, gasoline.gasoline);

        Run("click FPSCanvas/GetIn", "move Sedan(Clone) 0 0 30", "wait 0.5");
        Assert.True(Find<GasStation>("GasStation").CarInPlace);
        Assert.True(Shown("HUD/PaymentDialog/Pay"));
        // Half a second in place fills part of the tank, between 0.3 and 0.99, and the refuel
        // achievement stays absent until the tank reaches 1 a second later; moving the car away
        // then closes the payment dialog.
        Assert.InRange(gasoline.gasoline, 0.3f, 0.99f);
        Assert.DoesNotContain("YOUR_ACHIEVEMENT_ID_REFUEL", Log);

        Run("wait 1");
        Assert.Equal(1f, gasoline.gasoline);
        Assert.Equal(1f, Find<Image>("CarCanvas/Gasoline/Level").fillAmount);
        Assert.Contains("Unlock achievement YOUR_ACHIEVEMENT_ID_REFUEL - result: True", Log);
        Run("move Sedan(Clone) 0 0 0", "wait 0.1");
        Assert.False(Shown("HUD/PaymentDialog"));
    }

    [Fact]
    public void TheOdometerCountsKilometresOnlyWithThePlayerInside()
    {
        Level("City");
        var odometer = Game.CurrentCar.controller.GetComponent<Odometer>();
        // Moved 500 units while empty, the odometer stays at 0; with the player in, moving from
        // (500, 0, 0) to (500, 0, 1000), 1000 units, counts as 1 kilometre, and that distance
        // survives a restart.
        Run("move Sedan(Clone) 500 0 0", "wait 0.1");
        Assert.Equal(0f, odometer.PassedDistance);

        Run("click FPSCanvas/GetIn", "move Sedan(Clone) 500 0 1000", "wait 0.1");
        Assert.Equal(1f, odometer.PassedDistance, 2);
        Run("click HUD/Pause", "click HUD/PauseScreen/Restart", "wait 0.1");
        Assert.Equal(1f, Game.CurrentCar.controller.GetComponent<Odometer>().PassedDistance, 2);
    }

    [Fact]
    public void TheRadioPlaysThePlaylistInTurnAndPauses()
    {
        Level("City");
        var radio = Game.CurrentCar.controller.GetComponentInChildren<MusicPlayer>();
        AudioSource source = radio.GetComponent<AudioSource>();
        // Starting the radio plays track1, and 180 seconds later track2 is playing; pausing for
        // 250 seconds keeps track2 loaded without moving on, and a third press resumes.
        Run("click Sedan(Clone)/Dashboard/Radio", "wait 1");
        Assert.True(radio.IsPlaying);
        Assert.Equal("track1", source.clip.name);
        Run("wait 180");
        Assert.Equal("track2", source.clip.name);

        Run("click Sedan(Clone)/Dashboard/Radio", "wait 250");
        Assert.False(radio.IsPlaying);
        Assert.Equal("track2", source.clip.name);
        Run("click Sedan(Clone)/Dashboard/Radio", "wait 1");
        Assert.True(radio.IsPlaying);
    }

    [Fact]
    public void CarDoorsOpenAndCloseAndReportIt()
    {
        Level("City");
        var door = Game.CurrentCar.controller.transform.Find("DoorFL").GetComponent<CarPart>();
        var reports = new List<bool>();
        door.onOpenStateChanged += (part, opened) => reports.Add(opened);

        // The door is still closed 0.2 seconds after the press and open by 0.6 seconds; closing
        // also takes 0.6 seconds, and the handler sees each change once, first true and then
        // false.
        Run("click Sedan(Clone)/Dashboard/DoorFL", "wait 0.2");
        Assert.False(door.IsOpened);
        Run("wait 0.4");
        Assert.True(door.IsOpened);
        Assert.True(door.GetComponent<CarDoorHolder>().door.IsOpened);
        Run("click Sedan(Clone)/Dashboard/DoorFL", "wait 0.6");
        Assert.False(door.IsOpened);
        Assert.Equal(new[] { true, false }, reports);
    }
}
