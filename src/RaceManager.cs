/*
 * Runs one race between the objects found as PlayerShip and EnemyShip, using a StateMachine built
 * in Start and advanced from Update. Events arrive through ProcessEvent, both from the handlers
 * themselves and from other objects by SendMessage. They move the race from waiting and countdown
 * into racing, through the finish, a win or loss, and results. Several states reuse one timer
 * field, while each side's time keeps running until that side's arrival flag is set. RaceStatus
 * reads the public results.
 */
using System.Collections.Generic;
using UnityEngine;

public class RaceManager : MonoBehaviour
{
    
    StateMachine stateMachine;
    /// <summary>
    /// This countdown is reused: waitTime in WAITING, accelerateTime in COUNTDOWN, and 0.1 s
    /// followed by negative values in WIN and LOSE.
    /// </summary>
    float timer;

    GameObject playerShip;
    GameObject enemyShip;

    public List<GameObject> DramaticCamerasStart;
    public List<GameObject> DramaticCamerasEnd;

    public GameObject gameCamera;

    public GameObject playerShipFocusCamera;
    public GameObject enemyShipFocusCamera;


    public bool skipIntro;

    public float waitTime;
    public float accelerateTime;

    /// <summary>
    /// Distances along x from each ship to the finish line, captured on the first UpdateGauges call
    /// and used as denominators for the progress bars.
    /// </summary>
    float totalEnemyDistance;
    float totalPlayerDistance;

    GameObject meta;

    GameObject enemyRaceGauge;
    GameObject playerRaceGauge;

    float raceTime;
    GameObject raceTimeLabel;

    public float currentPlayerTime;
    public float currentEnemyTime;

    public float maxPlayerSpeed;
    public float maxEnemySpeed;

    public bool playerWins = false;

    /// <summary>
    /// Set by ProcessEvent on WIN or LOSE; once a flag is set, that side's race time stops growing
    /// in every state handler.
    /// </summary>
    public bool playerArrived = false;
    public bool enemyArrived = false;

    /// <summary>
    /// Stays false until UpdateGauges has recorded the starting distances.
    /// </summary>
    public bool placed = false;
    void Start()
    {
        playerShip = GameObject.Find("PlayerShip");
        enemyShip = GameObject.Find("EnemyShip");
        meta = GameObject.Find("Meta");
        raceTimeLabel = GameObject.Find("TimeValue");

        enemyRaceGauge = GameObject.Find("EnemyRaceBar");
        playerRaceGauge = GameObject.Find("PlayerRaceBar");

        stateMachine = new StateMachine();

        stateMachine.CreateState("WAITING", OnWaiting);
        stateMachine.CreateState("COUNTDOWN", OnCountdown);
        stateMachine.CreateState("RACING", OnRacing);
        stateMachine.CreateState("GEARUP", OnGearUp);
        stateMachine.CreateState("NITRO", OnNitro);
        stateMachine.CreateState("ACCELERATION", OnAcceleration);
        stateMachine.CreateState("ENDRACE", OnEndRace);
        stateMachine.CreateState("WIN", OnWin);
        stateMachine.CreateState("LOSE", OnLose);
        stateMachine.CreateState("RESULTS", OnResults);

        // TIME is the shared event for timer-driven steps; the short GEARUP, NITRO and
        // ACCELERATION states also return on TIME.
        stateMachine.CreateTransition("WAITING", "COUNTDOWN", "TIME", null, OnCountDownIn);
        stateMachine.CreateTransition("COUNTDOWN", "RACING", "TIME", null, OnRacingIn);
        stateMachine.CreateTransition("COUNTDOWN", "ACCELERATION", "ACCELERATE", null, null);
        stateMachine.CreateTransition("ACCELERATION", "COUNTDOWN", "TIME", null, null);
        stateMachine.CreateTransition("RACING", "GEARUP", "GEAR_UP", null, null);
        stateMachine.CreateTransition("RACING", "NITRO", "NITRO", null, null);
        stateMachine.CreateTransition("NITRO", "RACING", "TIME", null, null);

        stateMachine.CreateTransition("GEARUP", "RACING", "TIME", null, null);
        // END moves RACING into ENDRACE, which is then settled by a WIN or LOSE event sent through
        // ProcessEvent.
        stateMachine.CreateTransition("RACING", "ENDRACE", "END", null, OnEndRaceIn);
        stateMachine.CreateTransition("ENDRACE", "WIN", "WIN", null, OnWinIn);
        stateMachine.CreateTransition("ENDRACE", "LOSE", "LOSE", null, OnLoseIn);
        stateMachine.CreateTransition("LOSE", "RESULTS", "WIN", null, OnResultsIn);
        stateMachine.CreateTransition("WIN", "RESULTS", "LOSE", null, OnResultsIn);

        // WAITING counts down waitTime before it sends the first TIME event.
        timer = waitTime;
        stateMachine.SetCurrentState("WAITING");
    }

    void Update()
    {
        stateMachine.Update();


    }

    void UpdateGauges()
    {
        if (!placed)
        {
            // The first call only records the distances, so the gauges start moving on the second
            // call.
            totalEnemyDistance = meta.transform.position.x - enemyShip.transform.position.x;
            totalPlayerDistance = meta.transform.position.x - playerShip.transform.position.x;
            placed = true;
        }
        else
        {
            // Progress is the share of the starting distance already covered: with 100 units at
            // the start and 25 left, the bar shows 0.75.
            playerRaceGauge.GetComponent<UISlider>().value = (1 - (meta.transform.position.x - playerShip.transform.position.x) / totalPlayerDistance);
            enemyRaceGauge.GetComponent<UISlider>().value = (1 - (meta.transform.position.x - enemyShip.transform.position.x) / totalEnemyDistance);
        }

        raceTime += Time.deltaTime;
        raceTimeLabel.GetComponent<UILabel>().text = string.Format("{0:0.00}", raceTime);


        // The peak x velocity times 20 is kept as the displayed top speed, so a velocity of 5
        // records 100.
        maxPlayerSpeed = Mathf.Max(maxPlayerSpeed, playerShip.GetComponent<Rigidbody>().velocity.x * 20);
        maxEnemySpeed = Mathf.Max(maxEnemySpeed, enemyShip.GetComponent<Rigidbody>().velocity.x * 20);
    }

    void HideControls()
    {
        GameObject.Find("Control").GetComponent<TweenPosition>().PlayReverse();
        GameObject.Find("Nitro").GetComponent<TweenPosition>().PlayReverse();
        GameObject.Find("SpeedButton").GetComponent<TweenPosition>().PlayReverse();
    }

    /// <summary>
    /// Entry point for events from this class and, by SendMessage, from the click and trigger
    /// components. The arrival flags are set before the event reaches the state machine.
    /// </summary>
    void ProcessEvent(string eventName)
    {
        if (eventName == "WIN")
        {
            playerArrived = true;
        }
        if (eventName == "LOSE")
        {
            enemyArrived = true;
        }

        stateMachine.ProcessTriggerEvent(eventName);
    }

    void OnWaiting()
    {        
        timer -= Time.deltaTime;

        if (timer <= 0)
        {
            // The timer is reset before TIME so that COUNTDOWN starts with a full accelerateTime.
            timer = accelerateTime;
            ProcessEvent("TIME");
        }

        // With skipIntro set, TIME is sent on every WAITING update without waiting for the timer.
        if (skipIntro)
        {
            ProcessEvent("TIME");
        }
    }

    void OnCountDownIn()
    {
        // Switches from the intro cameras to the gameplay camera and slides the control panel in.
        foreach (GameObject g in DramaticCamerasStart)
        {
            g.SetActive(false);
        }

        gameCamera.SetActive(true);
        
        GameObject.Find("Control").GetComponent<TweenPosition>().PlayForward();
    }

    void OnCountdown()
    {        
        timer -= Time.deltaTime;

        if (timer <= 0)
        {
            ProcessEvent("TIME");
        }
    }

    void OnRacingIn()
    {
        // The ships receive StartRace by SendMessage, so any component on them that has that
        // method reacts.
        enemyShip.SendMessage("StartRace");
        playerShip.SendMessage("StartRace");

        GameObject.Find("Accelerator").GetComponent<TweenPosition>().PlayForward();
        GameObject.Find("Nitro").GetComponent<TweenPosition>().PlayForward();
        GameObject.Find("SpeedButton").GetComponent<TweenPosition>().PlayForward();

        // The race clock restarts here, so countdown time is not counted.
        raceTime = 0;
    }

    void OnRacing()
    {
        UpdateGauges();
        
        if (!playerArrived)
        {        
            currentPlayerTime += Time.deltaTime;
        }
        if (!enemyArrived)
        {
            currentEnemyTime += Time.deltaTime;
        }
    }

    /// <summary>
    /// GEARUP, NITRO and ACCELERATION each send their message to the player ship and then send TIME
    /// straight back within the same handler call.
    /// </summary>
    void OnGearUp()
    {        
        playerShip.SendMessage("GearUp");        
        ProcessEvent("TIME");
    }

    void OnNitro()
    {
        playerShip.SendMessage("NitroOn");
        ProcessEvent("TIME");
    }

    void OnAcceleration()
    {
        playerShip.SendMessage("Accelerate");
        ProcessEvent("TIME");
    }

    void OnEndRaceIn()
    {
        // Only the first end camera is used, so DramaticCamerasEnd needs at least one element.
        DramaticCamerasEnd[0].SetActive(true);
        DramaticCamerasEnd[0].GetComponent<DramaticCamera>().StartMovement();

        gameCamera.SetActive(false);

        HideControls();
    }

    void OnEndRace()
    {
        UpdateGauges();

        // Each frame moves timeScale 80% of the way to 0.04, so it drops from 1.0 to 0.232 on the
        // first frame.
        Time.timeScale = Mathf.Lerp(Time.timeScale, 0.04f, 0.8f);
        // The timer is held at 0.1 while in ENDRACE, so WIN or LOSE starts with a 0.1 s countdown.
        timer = 0.1f;

        if (!playerArrived)
        {
            currentPlayerTime += Time.deltaTime;
        }
        if (!enemyArrived)
        {
            currentEnemyTime += Time.deltaTime;
        }
    }

    void OnWinIn()
    {
        playerWins = true;
        GameObject.Find("ResultWin").GetComponent<TweenAlpha>().PlayForward();
    }

    void OnWin()
    {
        // Time.deltaTime is scaled by timeScale, so this countdown runs slowly during the slow
        // motion.
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            // From 0 s on, timeScale closes 10% of its gap to 1 on each frame; at -2 s, TIME is
            // sent.
            Time.timeScale = Mathf.Lerp(Time.timeScale, 1, 0.1f);
        }
        if (timer <= -2)
        {
            ProcessEvent("TIME");
        }
        if (!playerArrived)
        {
            currentPlayerTime += Time.deltaTime;
        }
        if (!enemyArrived)
        {
            currentEnemyTime += Time.deltaTime;
        }
    }

    void OnLoseIn()
    {       
        playerWins = false;

        
        GameObject.Find("ResultLose").GetComponent<TweenAlpha>().PlayForward();
    }

    void OnLose()
    {
        // This uses the same timing as OnWin: the slow motion eases back from 0 s, and TIME is
        // sent at -2 s.
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            Time.timeScale = Mathf.Lerp(Time.timeScale, 1, 0.1f);
        }
        if (timer <= -2)
        {
            ProcessEvent("TIME");
        }
        if (!playerArrived)
        {
            currentPlayerTime += Time.deltaTime;
        }
        if (!enemyArrived)
        {
            currentEnemyTime += Time.deltaTime;
        }
    }

    /// <summary>
    /// Switches to the ship focus cameras, puts both ships into DemoMode, and swaps the win or lose
    /// banner for the results panel.
    /// </summary>
    void OnResultsIn()
    {
        playerShipFocusCamera.SetActive(true);
        enemyShipFocusCamera.SetActive(true);
        playerShip.SendMessage("DemoMode");
        enemyShip.SendMessage("DemoMode");

        GameObject.Find("HudRace").GetComponent<TweenPosition>().PlayForward();
        GameObject.Find("Hud").GetComponent<TweenPosition>().PlayForward();


        GameObject.Find("ResultLose").GetComponent<TweenAlpha>().PlayReverse();
        GameObject.Find("ResultWin").GetComponent<TweenAlpha>().PlayReverse();
        GameObject.Find("Results").GetComponent<TweenAlpha>().PlayForward();
    }

    void OnResults()
    {
        if (!playerArrived)
        {
            currentPlayerTime += Time.deltaTime;
        }
        if (!enemyArrived)
        {
            currentEnemyTime += Time.deltaTime;
        }
        // Forces normal speed wherever the WIN or LOSE easing stopped.
        Time.timeScale = 1;
    }
}
