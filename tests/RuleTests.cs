using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>The rules and error paths that the jobs rest on.</summary>
public class RuleTests : SceneTest
{
    [Fact]
    public void StateMachineIgnoresEventsWithNoTransitionAndRunsOutBeforeIn()
    {
        List<string> calls = new List<string>();
        StateMachine machine = new StateMachine();
        machine.CreateState("A", () => calls.Add("update A"));
        machine.CreateState("B", () => calls.Add("update B"));
        machine.CreateTransition("A", "B", "GO", () => calls.Add("out"), () => calls.Add("in"));
        machine.SetCurrentState("A");

        // A has no transition for OTHER, so A stays current and updates once more.
        machine.ProcessTriggerEvent("OTHER");
        machine.Update();
        machine.ProcessTriggerEvent("GO");
        machine.Update();

        // On GO the exit action runs before the entry action, and both run before B first updates.
        Assert.Equal(new[] { "update A", "out", "in", "update B" }, calls);
        Assert.Equal("B", machine.CurrentState.name);
    }

    [Fact]
    public void GoodBoundsAreInclusivePerfectBoundsStrictAndTopGearIsFive()
    {
        ToRaceStart();
        ShipController ship = Find<ShipController>("PlayerShip");
        Func<float, string> judge = rpm =>
        {
            JudgeInFirstGear(ship, rpm);
            return (ship.goodGear ? "good" : "") + (ship.perfectGear ? " perfect" : "");
        };
        // Gear 1: good 5000 to 7200, perfect 6000 to 6800.
        Assert.Equal("", judge(4999));
        // 5000 and 7200 count as good, so the good bounds include their ends.
        Assert.Equal("good", judge(5000));
        Assert.Equal("good", judge(6000));
        // 6000 is not perfect but 6001 is, so the perfect bounds exclude theirs.
        Assert.Equal("good perfect", judge(6001));
        Assert.Equal("good", judge(7200));
        Assert.Equal("", judge(7201));

        ship.currentGear = 5;
        // Gear 5 is the top gear, and shifting up from it leaves it there.
        ship.GearUp();
        Assert.Equal(5, ship.currentGear);
    }

    [Fact]
    public void NeutralRpmFallsToZeroNitroAddsItsThrustForFiveSecondsMoreAndDemoModeStopsThePhysics()
    {
        Scenes.Race();
        Play(0.1f);
        ShipController ship = Find<ShipController>("PlayerShip");
        ship.currentRPM = 1500;
        Time.deltaTime = 1;
        ship.CalculateSpeed();
        // In neutral RPM falls 1000 per second: 1500 to 500, then to 0 rather than -500.
        Assert.Equal(500, ship.currentRPM);
        ship.CalculateSpeed();
        Assert.Equal(0, ship.currentRPM);

        ship.currentGear = 1;
        // With no time passing, the two thrust readings differ only by the nitro.
        Time.deltaTime = 0;
        ship.CalculateSpeed();
        float thrust = ship.fuerzaImpulso.x;
        ship.NitroOn();
        // Nitro adds 5 s to the ship's own nitro time.
        Assert.Equal(ship.currentProperties.nitroTime + 5, ship.nitroTime);
        ship.CalculateSpeed();
        Assert.Equal(thrust + ship.nitroExtra, ship.fuerzaImpulso.x, 3);

        Play(5);
        float rpm = ship.currentRPM;
        ship.DemoMode();
        Play(0.5f);
        Assert.Equal(rpm, ship.currentRPM);
        Assert.False(ship.accelerateSound.GetComponent<AudioSource>().enabled);
    }

    [Fact]
    public void ArrivalFlagStopsOnlyThatShipsClock()
    {
        ToRaceStart();
        RaceManager race = Find<RaceManager>("RaceManager");
        // WIN stops only the player's clock and does not set the win flag by itself.
        GameObject.Find("RaceManager").SendMessage("ProcessEvent", "WIN");
        float player = race.currentPlayerTime;
        float rival = race.currentEnemyTime;
        Play(1);
        Assert.Equal(player, race.currentPlayerTime);
        Assert.True(race.currentEnemyTime > rival + 0.9f);
        Assert.False(race.playerWins);
    }

    [Fact]
    public void AfterALossThePlayersArrivalOpensTheResults()
    {
        ToRaceStart();
        GameObject rival = GameObject.Find("EnemyShip");
        GameObject player = GameObject.Find("PlayerShip");
        // The rival stops at 198 for a frame before reaching 200, so it arrives at 200 from just
        // behind it.
        rival.transform.position = new Vector3(198, rival.transform.position.y, 0);
        Play(1 / 60f);
        rival.transform.position = new Vector3(200, rival.transform.position.y, 0);
        Play(0.1f);
        Assert.Equal("forward", Find<TweenAlpha>("ResultLose").direction);

        player.transform.position = new Vector3(200, player.transform.position.y, 0);
        Play(0.1f);
        Assert.False(Find<RaceManager>("RaceManager").playerWins);
        Assert.Equal("forward", Find<TweenAlpha>("Results").direction);
        Assert.Equal("reverse", Find<TweenAlpha>("ResultLose").direction);
    }

    [Fact]
    public void RivalUpgradeTiersAreCappedAtSix()
    {
        PlayerStateData saved = new PlayerStateData();
        // Every upgrade tier is 5 on the hard setting; a rival may spawn with no upgrades, so the
        // race is rebuilt up to 40 times until one has some.
        saved.tiers = Enumerable.Repeat(5, 8).ToArray();
        GameSerializer.Instance.SaveElement(saved, "playerState");
        Reload<PlayerState>();
        LevelProperties.Instance.difficulty = GameDifficulty.DIFFICULT;
        try
        {
            List<UpgradeDefinition> upgrades = new List<UpgradeDefinition>();
            for (int i = 0; i < 40 && upgrades.Count == 0; i++)
            {
                PlayerLoop.Clear();
                Scenes.Race();
                Play(1 / 60f);
                upgrades = Find<ShipController>("EnemyShip").shipDefinition.upgrades;
            }
            Assert.NotEmpty(upgrades);
            // Rival tiers end at 6.
            Assert.All(upgrades, u => Assert.Equal(6, u.tier));
        }
        finally
        {
            GameSerializer.Instance.SaveString("playerState", "");
            Reload<PlayerState>();
        }
    }

    [Fact]
    public void ShipCopyLeavesTheDatabaseShipAlone()
    {
        ShipDefinition copy = ShipsDatabase.Instance.GetShipDataCopy(0);
        copy.AddUpgrade(UpgradesDatabase.Instance.GetUpgradeData(UpgradeType.REACTOR, 2));

        Assert.Empty(ShipsDatabase.Instance.GetShipData(0).upgrades);
        // The copy takes the reactor upgrade, 8 more potency, while the database ship keeps no
        // upgrades.
        Assert.Equal(ShipsDatabase.Instance.GetShipData(0).GetCurrentProperties().potency + 8, copy.GetCurrentProperties().potency);
    }

    [Fact]
    public void ScheduledEventsAreSavedWithTheirPendingTime()
    {
        TimeScheduleManager.Instance.RegisterEvent("long", 100);
        TimeScheduleManager.Instance.RegisterEvent("short", 0);
        // Reloading reads the events back from the save, each with the time it still has to wait.
        Reload<TimeScheduleManager>();
        Thread.Sleep(10);

        Assert.True(TimeScheduleManager.Instance.EventExists("long"));
        Assert.False(TimeScheduleManager.Instance.IsEventFinished("long"));
        // 10 ms after registering, 100 s rounds to 99 or 100.
        Assert.InRange(TimeScheduleManager.Instance.GetEventPedingTime("long"), 99, 100);
        Assert.True(TimeScheduleManager.Instance.IsEventFinished("short"));
        Assert.False(TimeScheduleManager.Instance.EventExists("never registered"));
    }
}
