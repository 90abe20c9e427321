/*
 * Plays whole missions through the host's text commands and checks the HUD, money, parents and
 * stages after each step: ATM theft, the online money trial, object transportation, and the race
 * and girl missions, plus one test of MaterialPainter. StartAtmAndLoadIt and StartMoneyTrial bring
 * their mission to a fixed mid-point and assert every step on the way, so the tests that call them
 * begin from that known state. Positions passed to "move" are the places where the scene's
 * triggers fire, and short waits let a frame run so those triggers and the HUD catch up.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionTests : Play
{
    /// <summary>
    /// Gets into the car, accepts the offer, hooks up the trailer and loads the ATM, then returns
    /// the mission with its timer running.
    /// </summary>
    private static StealingATM StartAtmAndLoadIt()
    {
        Level("City");
        var atm = Find<StealingATM>("StealingATM");
        // Driving to 100,0,0 reaches the offer, which must show a reward of 4000 before it is
        // started.
        Run("click FPSCanvas/GetIn", "move Sedan(Clone) 100 0 0", "wait 0.1");
        Assert.Equal("4000", Find<Text>("HUD/Mission/Offer/Reward").text);
        Run("click HUD/Mission/Offer/Start", "wait 0.1");
        Assert.Equal("Hook up the trailer", Find<Text>("HUD/Mission/Target").text);
        // The load button stays hidden until the trailer is connected, which happens at 110,0,0.
        Assert.False(Shown("HUD/LoadATM"));
        Run("move Sedan(Clone) 110 0 0", "wait 0.1");
        Assert.True(atm.trailer.IsConnected);
        Assert.Equal("Steal the ATM", Find<Text>("HUD/Mission/Target").text);
        // After 2.1 seconds of loading the ATM sits under its stolen container, and the timer
        // reads 1:58, which the failure test outlasts.
        Run("click HUD/LoadATM", "wait 2.1");
        Assert.Same(atm.stealedAtmContainer, atm.atm.transform.parent);
        Assert.Equal("1:58", Find<Text>("HUD/Mission/Timer").text);
        return atm;
    }

    [Fact]
    public void StealingTheAtmPaysItsRewardAtTheEnd()
    {
        StealingATM atm = StartAtmAndLoadIt();
        // Reaching 140,0,0 with the loaded ATM ends the mission: the reward goes to the balance,
        // the timer and target texts clear, and the ATM returns under the mission object.
        Run("move Sedan(Clone) 140 0 0", "wait 0.1");
        Assert.Equal(4000, Money.Balance);
        Assert.Equal("4000", Find<Text>("HUD/Mission/Finish/Reward").text);
        Assert.Equal("", Find<Text>("HUD/Mission/Timer").text);
        Assert.Equal("", Find<Text>("HUD/Mission/Target").text);
        Assert.Same(atm.transform, atm.atm.transform.parent);

        // Confirming the finish screen disables the mission and hides the ATM, so it cannot be
        // stolen again.
        Run("click HUD/Mission/Finish/OK");
        Assert.Equal(Mission.Stage.DISABLED, atm.CurrentStage);
        Assert.False(atm.atm.gameObject.activeSelf);
    }

    [Fact]
    public void TheAtmMissionFailsWhenTimeRunsOutAndPutsEverythingBack()
    {
        StealingATM atm = StartAtmAndLoadIt();
        // 119 seconds is longer than the 1:58 left, so the mission fails and undoes its steps: no
        // pay, trailer unhooked and back where it was hooked up, ATM under the mission again.
        Run("wait 119");
        Assert.True(Shown("HUD/Mission/Fail"));
        Assert.Equal(0, Money.Balance);
        Assert.False(atm.trailer.IsConnected);
        Near(new Vector3(110, 0, 0), atm.trailer.transform.position);
        Assert.Same(atm.transform, atm.atm.transform.parent);
    }

    /// <summary>
    /// Drives into the Arena offer, whose reward is a range, and starts it, which must leave the
    /// client in a Photon room.
    /// </summary>
    private static MoneyPickupOnline StartMoneyTrial()
    {
        Level("Arena");
        Run("click FPSCanvas/GetIn", "move Sedan(Clone) 0 0 10", "wait 0.1");
        Assert.Equal("0 - 600", Find<Text>("HUD/Mission/Offer/Reward").text);
        Run("click HUD/Mission/Offer/Start", "wait 0.2");
        Assert.True(PhotonNetwork.inRoom);
        return Find<MoneyPickupOnline>("MoneyTrial");
    }

    [Fact]
    public void TheOnlineMoneyTrialCountsDownCollectsAndPaysAtTheFinish()
    {
        MoneyPickupOnline trial = StartMoneyTrial();
        RCC_CarControllerV3 raceCar = Game.CurrentCar.controller;
        // During the countdown the handbrake is held at 1 and the player camera behaviour is off,
        // so the car cannot leave early.
        Assert.Equal(1f, raceCar.handbrakeInput);
        Assert.False(Game.carCamera.GetComponentInChildren<PlayerBehaviour>(true).enabled);
        // Each second shows the next of 3, 2, 1 and GO; after four seconds the stage is PLAYING
        // and the handbrake is released.
        foreach (string count in new[] { "3", "2", "1", "GO" })
        {
            Assert.Equal(count, Find<Text>("HUD/Mission/Countdown/Text").text);
            Run("wait 1");
        }
        Assert.Equal(Mission.Stage.PLAYING, trial.CurrentStage);
        Assert.Equal(0f, raceCar.handbrakeInput);

        // Pausing an online trial leaves the time scale at 1, so the shared game keeps running.
        Run("click HUD/Pause");
        Assert.Equal(1f, Time.timeScale);
        Run("click HUD/PauseScreen/Resume");

        // The two moves together give a reward of 400, and collect Money1 while Money2 stays in
        // place.
        Run("move Sedan(Clone) 0 0 70", "wait 0.1", "move Sedan(Clone) 0 0 90", "wait 0.1");
        Assert.Equal(400, trial.CurrentReward);
        Assert.Equal("400", Find<Text>("HUD/Mission/CurrentReward").text);
        Assert.False(Shown("MoneyTrial/Money1"));
        Assert.True(Shown("MoneyTrial/Money2"));

        // At 120,0,0 the trial pays its current reward, destroys the race car (Unity's bool check
        // is false), disconnects from Photon and puts the player back in a car.
        Run("move Sedan(Clone) 120 0 0", "wait 0.1");
        Assert.Equal(400, Money.Balance);
        Assert.True(Shown("HUD/Mission/Finish"));
        Assert.False(raceCar);
        Assert.False(PhotonNetwork.connected);
        Assert.True(Game.CurrentCar.enterExit.isPlayerIn);
    }

    [Fact]
    public void LosingTheConnectionShowsThePopupAndFailsTheTrial()
    {
        MoneyPickupOnline trial = StartMoneyTrial();
        // Dropping the network shows the popup and fails the trial with no pay, and the car's
        // Gasoline component is enabled again.
        Run("network off", "wait 0.1");
        Assert.Equal("Connection lost", Find<Text>("HUD/Popup/Panel/Title").text);
        Assert.True(Shown("HUD/Mission/Fail"));
        Assert.False(trial.Started);
        Assert.Equal(0, Money.Balance);
        Assert.True(Game.CurrentCar.controller.GetComponent<Gasoline>().enabled);

        // The popup is gone after 8.3 seconds, and leaving online play loads build index 1.
        Run("wait 8.3");
        Assert.False(Shown("HUD/Popup/Panel"));
        Run("click HUD/Online/Exit", "wait 0.1");
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void CapturingEveryObjectBehindTheBrokenGlassFinishesTransportation()
    {
        Level("City");
        var mission = Find<ObjectTransportationMission>("Transport");
        // Taking a box before the mission starts leaves it in place.
        Run("click HUD/TakeBox0");
        Assert.True(Shown("Transport/Objects/Box0"));

        Run("move Player 0 0 -100", "wait 0.1", "click HUD/Mission/Offer/Start", "click FPSCanvas/TakeWeapon");
        // A fixed rotation makes the shot from -101.5 point along the z axis through the glass at
        // the barrel 2.3 units ahead.
        Game.player.transform.rotation = Quaternion.identity;
        Run("move Barrel 10 0 -99.2", "move Player 10 0 -101.5", "click FPSCanvas/Weapon/Panel/Fire", "wait 0.6");
        // The shot breaks the glass into fragments while the barrel itself survives.
        Assert.True(Shown("Barrel"));
        Assert.False(Shown("Transport/Glass"));
        Assert.True(Shown("Transport/GlassFragments/Fragment0"));

        // With the glass broken, boxes can be taken, and the mission finishes only when both are
        // gone.
        Run("click HUD/TakeBox0");
        Assert.False(Shown("Transport/Objects/Box0"));
        Assert.False(mission.Finished);
        Run("click HUD/TakeBox1");
        Assert.True(mission.Finished);
        Assert.True(Shown("HUD/Mission/Finish"));
    }

    [Fact]
    public void FinishedRaceAndGirlMissionsReportToPlayGames()
    {
        Level("City");
        // Starting the race, waiting 5.1 seconds and reaching 50,0,100 records a best time of 5,
        // which is logged to the leaderboard as a score of 5000.
        Run("move Player 0 0 100", "wait 0.1", "click HUD/Mission/Offer/Start", "wait 5.1", "move Player 50 0 100", "wait 0.1");
        Assert.Equal(5f, Find<MultiplayerRace>("Race").BestTime);
        Assert.Contains("[Play Games] leaderboard YOUR_LEADERBOARD_ID_DESERT_RACE score 5000", Log);
        Assert.Contains("Unlock achievement YOUR_ACHIEVEMENT_ID_RACE_DESERT - result: True", Log);

        // The girl mission starts at -100,0,0 and finishes at -70,0,0, which unlocks its
        // achievement.
        Run("click HUD/Mission/Finish/OK", "move Player -100 0 0", "wait 0.1", "click HUD/Mission/Offer/Start", "move Player -70 0 0", "wait 0.1");
        Assert.Contains("Unlock achievement YOUR_ACHIEVEMENT_ID_GIRL - result: True", Log);
    }

    [Fact]
    public void AFinishedMissionEndsOnceAndIsOfferedAgainOnlyAfterItsReset()
    {
        Level("City");
        var girl = Find<GirlMission>("Girl");
        // While the girl mission runs, walking to the race offer at 0,0,100 must not show any
        // offer.
        Run("move Player -100 0 0", "wait 0.1", "click HUD/Mission/Offer/Start", "move Player 0 0 100", "wait 0.1");
        Assert.False(Shown("HUD/Mission/Offer"));
        Run("move Player -70 0 0", "wait 0.1");
        // Finishing again after the mission has already finished must not unlock the achievement a
        // second time.
        girl.FinishMission(false);
        Assert.Single(Regex.Matches(Log, "Unlock achievement YOUR_ACHIEVEMENT_ID_GIRL"));

        // Right after it finishes, the mission is not offered again at its start point.
        Run("click HUD/Mission/Finish/OK", "move Player -100 0 0", "wait 0.1");
        Assert.False(Shown("HUD/Mission/Offer"));
        // Clearing the finish date resets the mission, so leaving and coming back shows its offer
        // again.
        girl.LastFinishedDate = 0;
        Run("wait 0.1", "move Player 0 0 0", "wait 0.1", "move Player -100 0 0", "wait 0.1");
        Assert.True(Shown("HUD/Mission/Offer"));
    }

    [Fact]
    public void MaterialPainterPaintsByShaderOnACopyAndPerRendererOrShared()
    {
        // On the ColorMask shader ApplyColor sets _AlphaColor on a copy, and the original keeps
        // white.
        var masked = new Material(Shader.Find("ColorMask/Standard"));
        Material painted = MaterialPainter.ApplyColor(masked, Color.green);
        Assert.Equal(Color.green, painted.GetColor("_AlphaColor"));
        Assert.Equal(Color.white, masked.GetColor("_AlphaColor"));
        var plain = new Material(Shader.Find("Standard"));
        // With false passed on a Standard material, the same instance comes back with its color
        // changed.
        Assert.Same(plain, MaterialPainter.ApplyColor(plain, Color.green, false));
        Assert.Equal(Color.green, plain.color);

        Renderer body = Find<Renderer>("Garage/CarPlace/Sedan(Clone)/Body");
        // Painting slot 0 of the garage car's body changes that renderer's material only; the
        // Sedan prefab's shared material keeps its own _RedColor.
        MaterialPainter.ApplyMaterial(painted, 0, body);
        Assert.Equal(Color.green, body.materials[0].GetColor("_RedColor"));
        Renderer prefab = Resources.Load<GameObject>("Cars/Sedan").transform.Find("Body").GetComponent<Renderer>();
        Assert.NotEqual(Color.green, prefab.sharedMaterials[0].GetColor("_RedColor"));
        // With true passed, the material itself becomes the shared material in slot 1.
        MaterialPainter.ApplyMaterial(plain, 1, body, true);
        Assert.Same(plain, body.sharedMaterials[1]);
    }
}
