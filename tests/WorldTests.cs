/*
 * Checks world behaviour by moving the player or car and waiting: the weapon and breakable barrel,
 * a cash pickup that survives a restart, street light flares, scene zones and a gate, the drowning
 * screen, car delivery dates and the JSON round trip of saved and tuning state. The last two tests
 * call the static state classes directly and never load a level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class WorldTests : Play
{
    [Fact]
    public void TheWeaponBreaksABarrelIntoFragmentsThatSettleAndGo()
    {
        Level("City");
        Run("click FPSCanvas/TakeWeapon");
        Assert.True(Find<WeaponThumb>("WeaponSpot").IsWeaponPickedUp);
        Run("click FPSCanvas/GetIn");
        // Inside the car the weapon panel is hidden; getting out shows the fire button again.
        Assert.False(Game.fpsCanvas.transform.Find("Weapon/Panel").gameObject.activeSelf);
        Run("click CarCanvas/GetOut");
        Assert.True(Shown("FPSCanvas/Weapon/Panel/Fire"));

        // The two TakeWeapon clicks drop the weapon and pick it up again before aiming at the
        // barrel.
        Run("click FPSCanvas/Weapon/Panel/Fire", "wait 0.2", "click FPSCanvas/TakeWeapon", "click FPSCanvas/TakeWeapon");
        Game.player.transform.rotation = Quaternion.identity;
        Run("move Player 20 0 18.5", "click FPSCanvas/Weapon/Panel/Fire", "wait 0.4");
        // The barrel is still whole 0.4 seconds after the shot and breaks into physical fragments
        // by 0.6 seconds.
        Assert.True(Shown("Barrel"));
        Run("wait 0.2");
        Assert.False(Shown("Barrel"));
        Assert.True(Find<Rigidbody>("Fragment0"));
        // Fragments are still there about 14.6 seconds after the break and gone about 31.6 seconds
        // after it.
        Run("wait 14");
        Assert.True(Shown("Fragment0"));
        Run("wait 17");
        Assert.False(Shown("Fragment0"));

        // Dropping the weapon hides its panel and puts the bat back at the spot.
        Run("click FPSCanvas/TakeWeapon");
        Assert.False(Shown("FPSCanvas/Weapon/Panel"));
        Assert.True(Shown("WeaponSpot/Bat"));
    }

    [Fact]
    public void AMoneyPickupPaysAndStaysPickedUp()
    {
        Level("City");
        Run("move Player -20 0 10", "wait 0.1");
        Assert.Equal(500, Money.Balance);
        Assert.False(Shown("Cash"));

        // After a restart the cash does not come back and the balance stays at 500, so the pickup
        // is remembered.
        Run("click HUD/Pause", "click HUD/PauseScreen/Restart", "wait 0.1", "move Player -20 0 10", "wait 0.1");
        Assert.False(Shown("Cash"));
        Assert.Equal(500, Money.Balance);
    }

    [Fact]
    public void StreetLightFlaresFadeWithTheActiveCameraDistance()
    {
        Level("City");
        var flare = Find<LensFlare>("StreetLights/Lamp/Flare");
        Run("move Player 0 0 -30", "wait 0.1");
        float distance = (flare.transform.position - Find<Camera>("Player/Camera").transform.position).magnitude;
        // Brightness is 1 minus distance over 100, so a distance of 30 would give 0.7; at 200 it
        // falls to 0.
        Assert.Equal(1 - distance / 100, flare.brightness, 3);

        Run("move Player 0 0 200", "wait 0.1");
        Assert.Equal(0f, flare.brightness);

        // In the car, the distance is measured to the car instead of the player's camera.
        Run("click FPSCanvas/GetIn", "move Sedan(Clone) 0 0 -20", "wait 0.1");
        distance = (flare.transform.position - Game.CurrentCar.controller.transform.position).magnitude;
        Assert.Equal(1 - distance / 100, flare.brightness, 3);
    }

    [Fact]
    public void ZonesLoadAndUnloadTheirSceneAndTheGateOpensForACar()
    {
        Level("City");
        Run("move Player 30 0 -30", "wait 0.1");
        // Standing at 30,0,-30 loads build index 3, and 10 units further on it is unloaded again.
        Assert.True(SceneManager.GetSceneByBuildIndex(3).isLoaded);
        Assert.True(Shown("ZoneHouse"));
        Run("move Player 40 0 -30", "wait 0.1");
        Assert.False(SceneManager.GetSceneByBuildIndex(3).isLoaded);
        Assert.False(Shown("ZoneHouse"));

        var door = Find<InteractiveTransform>("Gate/Door");
        Run("move Player -40 0 -30", "wait 0.1");
        // The player alone does not open the gate; the car does, turning the door to 90 degrees,
        // and it closes once the car drives off.
        Assert.False(door.IsOpened);
        Run("move Sedan(Clone) -40 0 -30", "wait 0.1");
        Assert.True(door.IsOpened);
        Assert.Equal(90f, door.transform.localEulerAngles.y, 2);
        Run("move Sedan(Clone) 0 0 0", "wait 0.1");
        Assert.False(door.IsOpened);
    }

    [Fact]
    public void TheDrowningScreenFillsAndCountsDownWhileInWater()
    {
        Level("City");
        Run("move Player -60 0 0", "wait 5");
        // Five seconds in the water fill half the bar, with 5.0 seconds left on the timer; leaving
        // the water hides the panel.
        Assert.Equal(0.5f, Find<Image>("FPSCanvas/Drowning/Panel/Fill").fillAmount, 1);
        Assert.Equal("5.0", Find<Text>("FPSCanvas/Drowning/Panel/Timer").text);
        Run("move Player 0 0 0", "wait 0.1");
        Assert.False(Shown("FPSCanvas/Drowning/Panel"));
    }

    [Fact]
    public void AnUnboughtCarStaysUndeliveredHoweverFarItsDeliveryIsSpedUp()
    {
        CarState police = CarSettings.Instance.FindCarById("police");
        Assert.False(police.Available);
        // Speeding up by 60 gives a bought date between -36,000,000,001 and -35,999,996,401, which
        // is stored, and the car stays unavailable.
        long boughtDate = CarManager.SpeedUpDelivery(police, 60);
        Assert.InRange(boughtDate, -1 - 60 * 60 * 10000000L, -1 - 60 * 60 * 9999999L);
        Assert.Equal(boughtDate, CarManager.GetBoughtDate(police));
        Assert.False(police.Available);
    }

    [Fact]
    public void SavedStatesGoToJsonAndBack()
    {
        // Serialize captures "pickup", so loading that JSON and saving restores it over "sedan";
        // the nickname comes back as "Player" after the cleared prefs.
        GameState.DefaultCar = "pickup";
        string json = GameState.Serialize();
        GameState.DefaultCar = "sedan";
        GameState.Deserialize(json).Save();
        Assert.Equal("pickup", GameState.DefaultCar);
        Assert.Equal("Player", GameState.Nickname);

        // Fields missing from the JSON keep their defaults, such as a glass tint of 0.1, and
        // malformed JSON gives the same state as a new TuningState.
        TuningState tuning = TuningState.Create("{\"Wheel\":2,\"Number\":\"AB 123\"}");
        Assert.Equal(2, tuning.Wheel);
        Assert.Equal(0.1f, tuning.GlassTint);
        Assert.Equal("AB 123", tuning.Clone().Number);
        Assert.Equal(new TuningState().Serialize(), TuningState.Create("{not json").Serialize());
    }
}
