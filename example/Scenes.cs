/*
 * Builds the race and menu objects in code. The Make helpers create named objects under an
 * optional parent. Asset creates an empty object and registers it with PlayerLoop under a resource
 * path. Race and Menu wire components together with fixed tuning values. Race calls ShipPrefabs
 * first, so every ship path listed in ships.csv is registered before the ships and the rest of the
 * scene are built. The objects carry no references back to Program. The click, send and show
 * commands reach them only through the names given here.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the race and menu scenes as the Unity scenes would, with the inspector values that make
/// each job run. Art is blank placeholder objects.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// x and y are world coordinates, not offsets from the parent, because the parent is set before
    /// the position. For example, a child made at (0, 0) under a ship at y = 1 stays at world (0,
    /// 0), with local position (0, -1, 0).
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null)
    {
        GameObject g = new GameObject(name);
        // The null check keeps a top-level object from reading .transform on a null parent.
        g.transform.parent = parent == null ? null : parent.transform;
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    /// <summary>
    /// Returns the new component rather than its object, so callers use .gameObject when they need
    /// the object.
    /// </summary>
    static T Make<T>(string name, GameObject parent = null) where T : Component, new()
    {
        return Make(name, 0, 0, parent).AddComponent<T>();
    }

    static GameObject Asset(string path)
    {
        // The object is named after the last path segment, so "Particles/Perfect" becomes
        // "Perfect". A path with no '/' gives LastIndexOf -1, so the whole path is used.
        GameObject prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
        PlayerLoop.AddPrefab(path, prefab);
        return prefab;
    }

    /// <summary>
    /// Each gear's perfect window lies inside its good window, and every gear gets the same
    /// bonuses: 0.6 for a perfect shift and 0.3 for a good one.
    /// </summary>
    static Gear Gear(float timeForMax, float goodMin, float goodMax, float perfectMin, float perfectMax, float conservation)
    {
        return new Gear { timeForMax = timeForMax, goodGearMin = goodMin, goodGearMax = goodMax, perfectGearMin = perfectMin,
            perfectGearMax = perfectMax, rpmConservation = conservation, perfectBonus = 0.6f, goodBonus = 0.3f };
    }

    /// <summary>
    /// The ship prefabs under the paths of ships.csv: a Collider, AutoRotate and six gears each.
    /// </summary>
    static void ShipPrefabs()
    {
        // Row 0 is the header. The loop reads from row 1 and stops at the first row whose prefab
        // path, in column 6, is empty.
        string[,] ships = CSVReader.SplitCsvGrid(Resources.Load<TextAsset>("ships").text);
        for (int y = 1; !string.IsNullOrEmpty(ships[6, y]); y++)
        {
            GameObject prefab = Asset(ships[6, y]);
            prefab.AddComponent<Collider>().size = new Vector3(2, 1, 1);
            prefab.AddComponent<AutoRotate>().speed = 30;
            // Gear 0 has lower windows (good 3000 to 6000, perfect 4000 to 6000) and no
            // conservation. From gear 1 to gear 5, timeForMax rises by 0.4 s per gear (1.6 to 3.2)
            // and rpmConservation by 0.1 per gear (0.2 to 0.6). All windows stay under the maxRPM
            // of 8000 set in Ship.
            prefab.AddComponent<GearsSetup>().gears = new[]
            {
                Gear(1, 3000, 6000, 4000, 5000, 0),
                Gear(1.6f, 5000, 7200, 6000, 6800, 0.2f),
                Gear(2, 5000, 7200, 6000, 6800, 0.3f),
                Gear(2.4f, 5000, 7200, 6000, 6800, 0.4f),
                Gear(2.8f, 5000, 7200, 6000, 6800, 0.5f),
                Gear(3.2f, 5000, 7200, 6000, 6800, 0.6f),
            };
        }
    }

    static GameObject Ship(string name, float y)
    {
        GameObject ship = Make(name, 0, y);
        // Only an object named exactly "PlayerShip" spawns the player.
        ship.AddComponent<ShipSpawner>().spawnsPlayer = name == "PlayerShip";
        ShipController controller = ship.AddComponent<ShipController>();
        // Ship runs for each ship, so each particle path is passed to Asset once per ship, giving
        // a new object each time.
        controller.perfectParticles = Asset("Particles/Perfect");
        controller.goodParticles = Asset("Particles/Good");
        controller.startParticles = Asset("Particles/Start");
        // The two sounds are child objects with their own AudioSource. Only the accelerate sound
        // gets a clip, 1.2 s long.
        controller.accelerateSound = Make(name + "AccelerateSound", 0, 0, ship);
        controller.accelerateSound.AddComponent<AudioSource>().clip = new AudioClip { length = 1.2f };
        controller.fullChargeSound = Make(name + "FullChargeSound", 0, 0, ship);
        controller.fullChargeSound.AddComponent<AudioSource>();
        controller.perfectSound = new AudioClip { length = 0.5f };
        controller.goodSound = new AudioClip { length = 0.5f };
        controller.maxRPM = 8000;
        controller.dragCoeficient = 1;
        controller.weightCoeficient = 1000;
        controller.potencyCoeficient = 2;
        controller.potencyBase = 0;
        controller.nitroExtra = 120;
        // Torque is 0.5 at 0, peaks at 1 at 0.8 and falls to 0.3 at 1. The RPM-over-time curve is
        // a straight line from 0 to 1.
        controller.engineTorque = new AnimationCurve(new Keyframe(0, 0.5f), new Keyframe(0.8f, 1), new Keyframe(1, 0.3f));
        controller.gearRPMOverTime = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        ship.AddComponent<Rigidbody>();
        ship.AddComponent<AudioSource>();
        return ship;
    }

    static GameObject Trigger(string name, float x, float width, GameObject manager, string playerMessage, string enemyMessage)
    {
        GameObject g = Make(name, x);
        Collider collider = g.AddComponent<Collider>();
        collider.isTrigger = true;
        collider.size = new Vector3(width, 10, 10);
        TriggerMessage trigger = g.AddComponent<TriggerMessage>();
        trigger.manager = manager;
        trigger.playerMessage = playerMessage;
        trigger.enemyMessage = enemyMessage;
        return g;
    }

    static void Button(string name, GameObject manager, string message)
    {
        SendMessageOnClick button = Make<TweenPosition>(name).gameObject.AddComponent<SendMessageOnClick>();
        button.manager = manager;
        button.message = message;
    }

    static GameObject Label(string name, GameObject parent = null)
    {
        return Make<UILabel>(name, parent).gameObject;
    }

    /// <summary>The race: 200 units to Meta, the end zone just before it.</summary>
    public static void Race()
    {
        ShipPrefabs();

        // Two cameras are made here. The HUD camera uses orthographic size 360 and stays active.
        // The game camera, at x = 100 and tagged MainCamera, uses size 20 and starts inactive,
        // like the end and focus cameras. RaceManager is given the game camera.
        Make<Camera>("Camera").orthographicSize = 360;
        GameObject gameCamera = Make("GameCamera", 100, 0);
        gameCamera.tag = "MainCamera";
        gameCamera.AddComponent<Camera>().orthographicSize = 20;
        gameCamera.SetActive(false);

        GameObject endCamera = Make("EndCamera", 180, 10);
        DramaticCamera dramatic = endCamera.AddComponent<DramaticCamera>();
        dramatic.offset = new Vector3(0, 2, -8);
        dramatic.speed = 20;
        endCamera.SetActive(false);

        GameObject manager = Make("RaceManager");
        RaceManager race = manager.AddComponent<RaceManager>();
        race.waitTime = 2;
        race.accelerateTime = 3;
        race.gameCamera = gameCamera;
        // The intro camera is the only start camera, and it is left active.
        race.DramaticCamerasStart = new List<GameObject> { Make<Camera>("IntroCamera").gameObject };
        race.DramaticCamerasEnd = new List<GameObject> { endCamera };
        race.playerShipFocusCamera = Make<Camera>("PlayerFocusCamera").gameObject;
        race.playerShipFocusCamera.SetActive(false);
        race.enemyShipFocusCamera = Make<Camera>("EnemyFocusCamera").gameObject;
        race.enemyShipFocusCamera.SetActive(false);

        // Both ships start at x = 0, with the player above the axis at y = 1 and the enemy below
        // it at y = -1.
        GameObject player = Ship("PlayerShip", 1);
        player.AddComponent<ShipControllerPlayer>().shiftController = Make("ShiftController");
        Ship("EnemyShip", -1).AddComponent<ShipControllerEnemy>();

        // EndZone, 1 wide at x = 198.5, gives END for either ship. Meta, 0.2 wide at x = 200,
        // gives WIN as its player message and LOSE as its enemy message.
        Trigger("EndZone", 198.5f, 1, manager, "END", "END");
        Trigger("Meta", 200, 0.2f, manager, "WIN", "LOSE");

        // These names are what a player types after click or send, and what show prints.
        Label("TimeValue");
        Make<UISlider>("PlayerRaceBar");
        Make<UISlider>("EnemyRaceBar");
        Make<TweenPosition>("Control");
        // Each button is a TweenPosition object whose SendMessageOnClick targets RaceManager, so
        // "click Accelerator" sends OnClick with the ACCELERATE message set.
        Button("Accelerator", manager, "ACCELERATE");
        Button("SpeedButton", manager, "GEAR_UP");
        Button("Nitro", manager, "NITRO");
        Make<TweenAlpha>("ResultWin");
        Make<TweenAlpha>("ResultLose");
        Make<TweenPosition>("HudRace");
        Make<TweenPosition>("Hud");

        // The result labels are children of Results. The rewards are 500 per race, 100 for a
        // perfect exit, 50 per perfect shift, 20 per good shift and 100 from the sponsor.
        RaceStatus status = Make<TweenAlpha>("Results").gameObject.AddComponent<RaceStatus>();
        status.playerTimeLabel = Label("PlayerTime", status.gameObject);
        status.enemyTimeLabel = Label("EnemyTime", status.gameObject);
        status.maxPlayerSpeedLabel = Label("PlayerTopSpeed", status.gameObject);
        status.maxEnemySpeedLabel = Label("EnemyTopSpeed", status.gameObject);
        status.raceBonusLabel = Label("RaceBonus", status.gameObject);
        status.perfectExitLabel = Label("PerfectExit", status.gameObject);
        status.perfectShiftsLabel = Label("PerfectShifts", status.gameObject);
        status.goodShiftsLabel = Label("GoodShifts", status.gameObject);
        status.sponsorLabel = Label("Sponsor", status.gameObject);
        status.totalLabel = Label("Total", status.gameObject);
        status.rewardRace = 500;
        status.rewardPerfectExit = 100;
        status.rewardPerfectShift = 50;
        status.rewardGoodShift = 20;
        status.sponsorReward = 100;

        SpawnGalaxy galaxy = Make<SpawnGalaxy>("Galaxy");
        // Registers three galaxy assets under Galaxies/ paths, in this list order.
        galaxy.galaxies = new List<GameObject> { Asset("Galaxies/Andromeda"), Asset("Galaxies/Triangulum"), Asset("Galaxies/Sombrero") };

        // The HUD label follows the player's transform, 0.05 above it.
        HUDFollowObject hud = Label("PlayerHud").AddComponent<HUDFollowObject>();
        hud.followTarget = player.transform;
        hud.offset = new Vector3(0, 0.05f, 0);
    }

    /// <summary>The menu: money labels, the daily energy and the Google Play buttons.</summary>
    public static void Menu(float hours)
    {
        // Each label sets a different one of MoneyUpdater's three flags.
        Label("FM").AddComponent<MoneyUpdater>().FM = true;
        Label("PM").AddComponent<MoneyUpdater>().PM = true;
        Label("Energy").AddComponent<MoneyUpdater>().Energy = true;

        // Gives 20 energy over a period set by the command-line hours, which default to 24 in
        // Program. The reward popup starts hidden.
        GiveEnergy daily = Make<GiveEnergy>("DailyEnergy");
        daily.totalEnergy = 20;
        daily.totalHours = hours;
        daily.timerLabel = Label("EnergyTimer");
        daily.rewardWindow = Make<PopupController>("RewardWindow").gameObject;
        daily.rewardWindow.SetActive(false);

        // The Google Play objects carry only their component, so they are reached by name through
        // click.
        Make<ConnectToGP>("GooglePlay");
        Make<OpenAchievementsOnClick>("Achievements");
        Make<OpenLeaderboardOnClick>("Leaderboards");
    }
}
