/*
 * Exercises the main menu, where each test starts, through the Play base class: it toggles, clicks
 * and slides controls by path, then checks shown objects, settings singletons, saved values and
 * the log. Host.Start is called to bring the menu up again, so a setting that still holds
 * afterwards is one that was kept.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void GarageSelectsAFreeCarAndOffersTheLockedOneForSale()
    {
        Assert.True(Shown("Canvas/Garage/Cars/Car0/Default"));
        // Car0 starts as the default. Switching Car1 on shows the pickup in the garage and offers
        // Select but not Tuning until it is selected; the Default mark then moves to Car1 and
        // DefaultCar becomes pickup.
        Run("toggle Canvas/Garage/Cars/Car1 on");
        Assert.True(Shown("Garage/CarPlace/Pickup(Clone)"));
        Assert.True(Shown("Canvas/Garage/Select"));
        Assert.False(Shown("Canvas/Garage/Tuning"));

        Run("click Canvas/Garage/Select");
        Assert.Equal("pickup", GameState.DefaultCar);
        Assert.True(Shown("Canvas/Garage/Tuning"));
        Assert.True(Shown("Canvas/Garage/Cars/Car1/Default"));
        Assert.False(Shown("Canvas/Garage/Cars/Car0/Default"));

        // Car2 is locked: it offers a buy label instead of Select and its graphic is dimmed to
        // alpha 0.3, and turning it on switches Car1 off because they share a group.
        Run("toggle Canvas/Garage/Cars/Car2 on");
        Assert.True(Shown("Canvas/Garage/BuyLabel"));
        Assert.False(Shown("Canvas/Garage/Select"));
        Assert.Equal(0.3f, Find<Toggle>("Canvas/Garage/Cars/Car2").targetGraphic.color.a, 3);
        Assert.False(Find<Toggle>("Canvas/Garage/Cars/Car1").isOn);
        // The show command is expected to log each control's path with its state, as in the two
        // lines checked below.
        Run("show");
        Assert.Contains("Canvas/Garage/Cars/Car2 [on] (dimmed)", Log);
        Assert.Contains("Canvas/Garage/Cars/Car1/Default [shown]", Log);
    }

    [Fact]
    public void StartingTheArenaLoadsItOnline()
    {
        // Start is not interactable before a level is chosen; loading Arena still reaches scene 2
        // with the online flag set in SceneTransaction.
        Assert.False(Find<Button>("Canvas/Levels/Start").interactable);
        Level("Arena");
        Assert.Equal(2, Scene);
        Assert.True(SceneTransaction.Instance.Get("online", false));
        Assert.True(Shown("HUD/Online/Nickname"));
    }

    [Fact]
    public void ControlsTypeTogglesSetTheSteeringAndAreKept()
    {
        Assert.True(Find<Toggle>("Canvas/Settings/Controls/Arrows").isOn);
        Run("toggle Canvas/Settings/Controls/SteeringWheel on");
        Assert.True(RCC_Settings.Instance.useSteeringWheelForSteering);
        Assert.False(Find<Toggle>("Canvas/Settings/Controls/Arrows").isOn);

        // Switching Accelerometer off again leaves it on, since it is then the only one on in a
        // group that does not allow switching off; steering-wheel steering gives way to
        // accelerometer steering.
        Run("toggle Canvas/Settings/Controls/Accelerometer on", "toggle Canvas/Settings/Controls/Accelerometer off");
        Assert.True(Find<Toggle>("Canvas/Settings/Controls/Accelerometer").isOn);
        Assert.True(RCC_Settings.Instance.useAccelerometerForSteering);
        Assert.False(RCC_Settings.Instance.useSteeringWheelForSteering);

        // The choice survives bringing the menu up again.
        Host.Start();
        Assert.True(Find<Toggle>("Canvas/Settings/Controls/Accelerometer").isOn);
        Assert.True(RCC_Settings.Instance.useAccelerometerForSteering);
    }

    [Fact]
    public void SensitivitySlidersSetLookAndSteeringAndAreKept()
    {
        // A Look slider at 10 gives an aim sensitivity of 2, and a Car slider at 1 gives 0.5 for
        // both button and gyro sensitivity; both slider positions come back after Host.Start.
        Run("slide Canvas/Settings/Sensitivity/Look 10", "slide Canvas/Settings/Sensitivity/Car 1");
        Assert.Equal(2f, FPSController.AimSenstivity, 3);
        Assert.Equal(0.5f, RCC_Settings.Instance.UIButtonSensitivity, 3);
        Assert.Equal(0.5f, RCC_Settings.Instance.gyroSensitivity, 3);

        Host.Start();
        Assert.Equal(10f, Find<Slider>("Canvas/Settings/Sensitivity/Look").value, 3);
        Assert.Equal(1f, Find<Slider>("Canvas/Settings/Sensitivity/Car").value, 3);
    }

    [Fact]
    public void DamageAndTransmissionTogglesReachTheCars()
    {
        // Damage and manual transmission set in the menu reach the loaded car, with manual
        // transmission seen as autoReverse being off. The pause screen mirrors both, and switching
        // them off there takes effect within 0.1 seconds.
        Run("toggle Canvas/Settings/Damage on", "toggle Canvas/Settings/ManualTransmission on");
        Level("City");
        Assert.True(Game.CurrentCar.controller.useDamage);
        Assert.False(RCC_Settings.Instance.autoReverse);

        Run("click HUD/Pause");
        Assert.True(Find<Toggle>("HUD/PauseScreen/Damage").isOn);
        Run("toggle HUD/PauseScreen/Damage off", "toggle HUD/PauseScreen/ManualTransmission off", "wait 0.1");
        Assert.False(Game.CurrentCar.controller.useDamage);
        Assert.True(RCC_Settings.Instance.autoReverse);
        Assert.False(GameSettings.Instance.ManualTransmission);
    }

    [Fact]
    public void RatingOffersMailUpToTheThresholdAndTheMarketAbove()
    {
        // Two stars offer mail and not the store, while three stars hide the mail button, so two
        // is the highest rating sent to mail. The Email click at two stars and the Rate click at
        // three each open one address.
        Run("click Canvas/Rater/RateUs", "click Canvas/Rater/Rating/Star2");
        Assert.True(Shown("Canvas/Rater/Rating/Email"));
        Assert.False(Shown("Canvas/Rater/Rating/Rate"));
        Run("click Canvas/Rater/Rating/Email", "click Canvas/Rater/Rating/Star3");
        Assert.False(Shown("Canvas/Rater/Rating/Email"));
        Run("click Canvas/Rater/Rating/Rate");

        Assert.Contains("Open URL: mailto:email@game.support.test?subject=Car Game v1.0", Log);
        Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=com.example.cargame", Log);
    }

    [Fact]
    public void PlayGamesSignsInAtStartAndShowsItsScreens()
    {
        // Sign-in happens at menu start, before any command, and the two buttons are expected to
        // log the achievements screen and the desert race leaderboard.
        Assert.Contains("Connection to PlayGames result : True", Log);
        Run("click Canvas/PlayGames/Achievements", "click Canvas/PlayGames/DesertRace");
        Assert.Contains("[Play Games] achievements shown", Log);
        Assert.Contains("[Play Games] leaderboard YOUR_LEADERBOARD_ID_DESERT_RACE shown", Log);
    }

    [Fact]
    public void HelpStaysHiddenOnceViewedAndTheTextsAreFilled()
    {
        // Help shows on first start and, once dismissed, stays hidden after the menu is brought up
        // again.
        Assert.True(Shown("Canvas/Help"));
        Run("click Canvas/Help/GotIt");
        Assert.False(Shown("Canvas/Help"));
        Host.Start();
        Assert.False(Shown("Canvas/Help"));

        // The loading text is expected to read two dots after 2 seconds and to be empty after 4.
        Assert.Equal("Version 1.0", Find<Text>("Canvas/Version").text);
        Run("wait 2");
        Assert.Equal("..", Find<Text>("Canvas/Loading").text);
        Run("wait 2");
        Assert.Equal("", Find<Text>("Canvas/Loading").text);
    }
}
