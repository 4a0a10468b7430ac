using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>One short test a job, through the scenes that the start builds.</summary>
public class JobTests : SceneTest
{
    [Fact]
    public void RaceGoesFromTheIntroToTheResults()
    {
        Scenes.Race();
        RaceManager race = Find<RaceManager>("RaceManager");
        ShipController player = Find<ShipController>("PlayerShip");
        // By 4.5 s the intro cameras have handed over to the game camera.
        Play(4.5f);
        Assert.True(race.gameCamera.activeSelf && !race.DramaticCamerasStart[0].activeSelf);
        Tap("Accelerator");
        Play(0.1f);
        Assert.True(player.currentRPM > 0);
        Tap("Accelerator");
        Play(0.5f);
        Tap("Nitro");
        Play(0.1f);
        // Nitro is checked 0.1 s after the tap, so more than 4 s of it must remain.
        Assert.True(player.nitroTime > 4);
        // Starts at 1, the normal time scale; the loop keeps the lowest scale it sees, which the
        // end of the race must take below 0.1.
        float slowest = 1;
        // The cap is 60 * 40 = 2400 frames, 40 s at 60 fps; the loop ends early once the results
        // fade in.
        for (int frame = 0; frame < 60 * 40 && Find<TweenAlpha>("Results").direction != "forward"; frame++)
        {
            // Shifts only on a good gear, and at most every 30 frames, half a second apart.
            if (player.goodGear && frame % 30 == 0)
            {
                Tap("SpeedButton");
            }
            PlayerLoop.Play(1f / 60);
            slowest = Math.Min(slowest, Time.timeScale);
        }

        Assert.Equal("forward", Find<TweenAlpha>("Results").direction);
        Assert.True(slowest < 0.1f && !race.gameCamera.activeSelf);
        Assert.True(race.playerArrived && race.enemyArrived);
        // The win flag must match the lower time, whichever way the race went.
        Assert.Equal(race.currentPlayerTime < race.currentEnemyTime, race.playerWins);
        Assert.Equal(string.Format("{0:0.000} s", race.currentPlayerTime), Find<UILabel>("PlayerTime").text);
        Assert.True(race.maxPlayerSpeed > 0 && Find<UISlider>("PlayerRaceBar").value > 0.5f && Find<UISlider>("EnemyRaceBar").value > 0.5f);
        // The label must parse as a number between 1 and the faster of the two times.
        Assert.InRange(float.Parse(Find<UILabel>("TimeValue").text), 1, Math.Min(race.currentPlayerTime, race.currentEnemyTime));
    }

    [Fact]
    public void PerfectShiftCarriesMoreRpmThanGoodAndGoodMoreThanNone()
    {
        ToRaceStart();
        ShipController ship = Find<ShipController>("PlayerShip");
        // Judges a first-gear shift at the given RPM, shifts up, then recomputes so the RPM
        // carried into second gear can be read.
        Func<float, float> shiftAt = rpm =>
        {
            JudgeInFirstGear(ship, rpm);
            ship.GearUp();
            ship.CalculateSpeed();
            return ship.currentRPM;
        };

        // With the gear 1 bounds in RuleTests, 6400 is perfect, 5500 only good and 7800 above the
        // good range.
        float perfect = shiftAt(6400);
        float good = shiftAt(5500);
        float none = shiftAt(7800);

        Assert.True(perfect > good && good > none);
    }

    [Fact]
    public void RivalShiftsNearTheTopAndNotAgainWithinTwoSeconds()
    {
        ToRaceStart();
        ShipController rival = Find<ShipController>("EnemyShip");
        // DemoMode stops its engine, so that its RPM stays where the test puts it.
        rival.DemoMode();
        // 6999 is just under the rival's shift point, so 3 s pass with no shift.
        rival.currentRPM = 6999;
        Play(3);
        Assert.Equal(1, rival.currentGear);

        rival.currentRPM = 7000;
        Play(1 / 60f);
        Assert.Equal(2, rival.currentGear);
        // RPM stays at 7000, so the next shift comes once the two-second wait runs out: 1.95 s is
        // still inside it, 2.05 s is past it.
        Play(1.95f);
        Assert.Equal(2, rival.currentGear);
        Play(0.1f);
        Assert.Equal(3, rival.currentGear);
    }

    [Fact]
    public void PlayerIsInFirstGearOnceTheRaceStarts()
    {
        Scenes.Race();
        // The race starts between 4.9 s and 5.1 s into the scene: gear 0 before, gear 1 after.
        Play(4.9f);
        Assert.Equal(0, Find<ShipController>("PlayerShip").currentGear);
        Play(0.2f);
        Assert.Equal(1, Find<ShipController>("PlayerShip").currentGear);
    }

    [Fact]
    public void SpawnerBuildsTheSavedShipWithItsUpgradesAndARivalOfItsTier()
    {
        PlayerStateData saved = new PlayerStateData { currentShip = 2 };
        saved.tiers[(int)UpgradeType.PROPULSORS] = 3;
        GameSerializer.Instance.SaveElement(saved, "playerState");
        Reload<PlayerState>();
        // The finally block runs even when an assertion fails, so ship 2 and its tier don't carry
        // into later tests.
        try
        {
            Scenes.Race();
            Play(0.1f);
            ShipDefinition player = Find<ShipController>("PlayerShip").shipDefinition;
            ShipDefinition rival = Find<ShipController>("EnemyShip").shipDefinition;

            Assert.Equal(2, player.ID);
            Assert.Equal(295, Find<ShipController>("PlayerShip").currentProperties.potency);
            Assert.Equal(1, rival.tier);
            Assert.Empty(rival.upgrades);
            // Single fails on zero or several AutoRotate models; inactive children are searched
            // too.
            GameObject model = GameObject.Find("PlayerShip").GetComponentsInChildren<AutoRotate>(true).Single().gameObject;
            Assert.Equal("Player", model.tag);
            Assert.False(model.GetComponent<AutoRotate>().enabled);

            PlayerLoop.Clear();
            Scenes.Race();
            // Set before the first frame, so the spawner uses it when it builds the rival.
            GameObject.Find("EnemyShip").GetComponent<ShipSpawner>().forcesShip = true;
            Play(0.1f);
            Assert.Equal(0, Find<ShipController>("EnemyShip").shipDefinition.ID);
        }
        finally
        {
            GameSerializer.Instance.SaveString("playerState", "");
            Reload<PlayerState>();
        }
    }

    [Fact]
    public void ChosenGalaxyIsSpawnedUnderSpawnGalaxy()
    {
        LevelProperties.Instance.galaxy = 2;
        Scenes.Race();
        Play(0.1f);
        // Unity names an instantiated copy after its prefab with "(Clone)" added.
        Assert.Equal("Sombrero(Clone)", Find<SpawnGalaxy>("Galaxy").spawned.name);
        Assert.Equal(GameObject.Find("Galaxy").transform, GameObject.Find("Sombrero(Clone)").transform.parent);
    }

    [Fact]
    public void EndCameraTakesTheFirstShipIntoTheEndZoneAndMovesTowardIt()
    {
        Scenes.Race();
        GameObject player = GameObject.Find("PlayerShip");
        GameObject rival = GameObject.Find("EnemyShip");
        while (GameObject.Find("EndCamera") == null)
        {
            PlayerLoop.Play(1f / 60);
        }
        // The ships race toward larger x, so the one further along is the first into the end zone.
        GameObject first = player.transform.position.x > rival.transform.position.x ? player : rival;
        DramaticCamera camera = Find<DramaticCamera>("EndCamera");
        Assert.Equal(first.transform, camera.lookTarget.parent);

        float before = Math.Abs(camera.lookTarget.position.x - camera.transform.position.x);
        Play(0.5f);
        Assert.True(Math.Abs(camera.lookTarget.position.x - camera.transform.position.x) < before);
        Transform facing = new GameObject("Facing").transform;
        facing.position = camera.transform.position;
        facing.LookAt(camera.lookTarget);
        // The camera must face the target exactly, as LookAt from its own position would.
        Assert.Equal(facing.rotation, camera.transform.rotation);

        // The second ship into the end zone leaves the target alone.
        (first == player ? rival : player).transform.position = first.transform.position;
        Play(1 / 60f);
        Assert.Equal(first.transform, camera.lookTarget.parent);
    }

    [Fact]
    public void ResultsAddTheRaceBonusOnlyForAWinAndCalculateFinalPaysTheTotal()
    {
        Scenes.Race();
        Play(0.1f);
        RaceStatus status = Find<RaceStatus>("Results");
        status.perfectShifts = 2;
        status.goodShifts = 1;
        Find<RaceManager>("RaceManager").playerWins = true;
        float fm = Economy.Instance.GetFM();
        Play(0.1f);

        GameObject.Find("Results").SendMessage("CalculateFinal");
        // Reloading before the read means the stored amount is checked, not only the one in
        // memory.
        Reload<Economy>();
        Assert.Equal(fm + 720, Economy.Instance.GetFM());
        Play(3);
        Assert.Equal("+720", Find<UILabel>("Total").text);

        Find<RaceManager>("RaceManager").playerWins = false;
        Play(0.1f);
        // The same shifts pay 220 after a loss, so the win bonus is 720 - 220 = 500.
        Assert.Equal("+220", Find<UILabel>("Total").text);
    }

    [Fact]
    public void MoneyLabelsShowFmPmAndEnergyRounded()
    {
        Scenes.Menu(24);
        // The fraction makes the FM label's rounding visible; Math.Round rounds halves to even.
        Economy.Instance.AddFM(0.6f);
        Play(0.1f);
        Assert.Equal(Math.Round(Economy.Instance.GetFM()).ToString(), Find<UILabel>("FM").text);
        Assert.Equal(Economy.Instance.GetPM().ToString(), Find<UILabel>("PM").text);
        Assert.Equal(Economy.Instance.GetEnergy().ToString(), Find<UILabel>("Energy").text);
    }

    [Fact]
    public void DailyEnergyCountsDownOffersTheRewardAndStartsAgain()
    {
        TimeScheduleManager.Instance.RegisterEvent("daily_energy", 3725);
        Scenes.Menu(2 / 3600f);
        GameObject window = GameObject.Find("DailyEnergy").GetComponent<GiveEnergy>().rewardWindow;
        Play(0.1f);
        // 3725 s is 1:02:05; after a moment it shows 1:02:04, so the countdown drops to whole
        // seconds.
        Assert.Equal("1:02:04", Find<UILabel>("EnergyTimer").text);
        Assert.False(window.activeSelf);

        TimeScheduleManager.Instance.RegisterEvent("daily_energy", 2);
        // The schedule runs on the wall clock, so the test sleeps instead of playing frames.
        Thread.Sleep(2100);
        Play(0.1f);
        Assert.True(window.activeSelf);

        float energy = Economy.Instance.GetEnergy();
        GameObject.Find("DailyEnergy").SendMessage("CollectReward");
        Play(0.1f);
        Reload<Economy>();
        Assert.Equal(energy + 20, Economy.Instance.GetEnergy());
        Assert.False(window.activeSelf);
        // Collecting starts the countdown again.
        Assert.Equal("0:00:01", Find<UILabel>("EnergyTimer").text);
    }

    [Fact]
    public void HudLabelSitsWhereTheShipShowsOnScreenInWholeUnits()
    {
        Scenes.Race();
        Play(0.1f);
        GameObject.Find("PlayerShip").transform.position = new Vector3(110, 5, 0);
        Play(0.1f);
        // The game camera at x 100 sees 71.1 x 40 units; the UI camera 1280 x 720.
        Vector3 label = GameObject.Find("PlayerHud").transform.position;
        // The ship is 10 units right of the camera, and 10 * 1280 / 71.1 is about 180.
        Assert.Equal(180, label.x);
        Assert.InRange(label.y, 125, 126);
        Assert.Equal(Math.Floor(label.y), label.y);
    }

    [Fact]
    public void GooglePlayConnectsOnlyWhenDisconnectedAndOpensItsScreens()
    {
        GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
        Scenes.Menu(24);
        // The first load finds the state disconnected and connects; the second, with the state
        // still connected, must not connect again.
        Assert.Contains("connecting", Log(() => Play(0.1f)));
        Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);

        PlayerLoop.Clear();
        Scenes.Menu(24);
        Assert.DoesNotContain("connecting", Log(() => Play(0.1f)));
        Assert.Contains("achievements", Log(() => Tap("Achievements")));
        Assert.Contains("leaderboards", Log(() => Tap("Leaderboards")));
    }

    [Fact]
    public void CsvGridKeepsQuotedCommasAndDoubledQuotesAndPrints()
    {
        // The grid is indexed column first, then row, and is 4 by 4 for a 3-column, 2-row input.
        string[,] grid = CSVReader.SplitCsvGrid("a,\"b,c\",\"say \"\"hi\"\"\"\nd,e\n");
        Assert.Equal("b,c", grid[1, 0]);
        Assert.Equal("say \"hi\"", grid[2, 0]);
        Assert.Equal("e", grid[1, 1]);
        Assert.Equal(4, grid.GetLength(0));
        Assert.Equal(4, grid.GetLength(1));
        // Each cell prints followed by "|", so a short row ends in empty cells.
        Assert.Contains("a|b,c|say \"hi\"|\nd|e||\n", Log(() => CSVReader.DebugOutputGrid(grid)));
    }

    [Fact]
    public void SerializerGivesBackWhatWasSavedAndTheDefaultForAnUnsavedName()
    {
        GameSerializer.Instance.SaveElement(new EconomyData { FM = 42 }, "saved");
        Assert.Equal(42, GameSerializer.Instance.GetElement<EconomyData>("saved").FM);
        // An unsaved name gives null rather than an empty object.
        Assert.Null(GameSerializer.Instance.GetElement<EconomyData>("never saved"));
    }

    [Fact]
    public void GridSnapSnapsAPlacedObjectToWholeUnits()
    {
        GameObject placed = new GameObject("Placed");
        placed.AddComponent<GridSnap>();
        placed.transform.position = new Vector3(1.4f, 2.6f, -0.7f);
        Play(1 / 60f);
        // Each axis goes to the nearest whole unit: 2.6 to 3 rules out flooring, and -0.7 to -1.
        Assert.Equal(new Vector3(1, 3, -1), placed.transform.position);
    }

    [Fact]
    public void AutoRotateTurnsWhileEnabledOnly()
    {
        AutoRotate model = new GameObject("Model").AddComponent<AutoRotate>();
        model.speed = 90;
        Play(0.1f);
        Quaternion turned = model.transform.rotation;
        Assert.NotEqual(Quaternion.identity, turned);

        model.enabled = false;
        Play(0.1f);
        Assert.Equal(turned, model.transform.rotation);
    }
}
