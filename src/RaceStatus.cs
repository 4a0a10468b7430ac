/*
 * Fills the results panel on each frame from RaceManager's public race data and this component's
 * own bonus counters, rebuilding totalReward from zero on every Update. The total label counts up
 * toward that sum only after CalculateFinal, which also credits to the economy the sum most
 * recently computed by Update.
 */
using UnityEngine;

public class RaceStatus : MonoBehaviour
{
    public float maxPlayerSpeed;
    public float maxEnemySpeed;

    public bool perfectExit;
    public int perfectShifts;
    public int goodShifts;
    public int sponsor;

    public int rewardRace;
    public int rewardPerfectExit;
    public int rewardPerfectShift;
    public int rewardGoodShift;
    public int sponsorReward;

    public GameObject playerTimeLabel;
    public GameObject enemyTimeLabel;

    public GameObject maxPlayerSpeedLabel;
    public GameObject maxEnemySpeedLabel;

    public GameObject raceBonusLabel;
    public GameObject perfectExitLabel;
    public GameObject perfectShiftsLabel;
    public GameObject goodShiftsLabel;
    public GameObject sponsorLabel;
    public GameObject totalLabel;

    float currentTotal = 0;
    float totalReward;


    bool updateTotal;

    RaceManager manager;

    public void Start()
    {
        // Expects a GameObject named RaceManager that carries the RaceManager component.
        manager = GameObject.Find("RaceManager").GetComponent<RaceManager>();
    }

    public void Update()
    {
        // totalReward is zeroed first so the sum never carries over between frames.
        totalReward = 0;

        playerTimeLabel.GetComponent<UILabel>().text = string.Format("{0:0.000} s", manager.currentPlayerTime);
        enemyTimeLabel.GetComponent<UILabel>().text = string.Format("{0:0.000} s", manager.currentEnemyTime);

        maxPlayerSpeedLabel.GetComponent<UILabel>().text = string.Format("{0:0.0} mph", manager.maxPlayerSpeed);
        maxEnemySpeedLabel.GetComponent<UILabel>().text = string.Format("{0:0.0} mph", manager.maxEnemySpeed);

        // The race reward counts only when RaceManager.playerWins is set.
        if (manager.playerWins)
        {
            totalReward += rewardRace;
            raceBonusLabel.GetComponent<UILabel>().text = string.Format("+{0:0}", rewardRace);
        }
        else
        {
            raceBonusLabel.GetComponent<UILabel>().text = string.Format("+{0:0}", 0);
        }

        // Without a perfect exit, the label is left unchanged and nothing is added.
        if (perfectExit)
        {
            perfectExitLabel.GetComponent<UILabel>().text = string.Format("+{0:0}", rewardPerfectExit);
            totalReward += rewardPerfectExit;
        }

        perfectShiftsLabel.GetComponent<UILabel>().text = string.Format("+{0:0}", rewardPerfectShift * perfectShifts);
        totalReward += rewardPerfectShift * perfectShifts;

        goodShiftsLabel.GetComponent<UILabel>().text = string.Format("+{0:0}", rewardGoodShift * goodShifts);
        totalReward += rewardGoodShift * goodShifts;

        sponsorLabel.GetComponent<UILabel>().text = string.Format("+{0:0}", sponsorReward);
        totalReward += sponsorReward;

        if (updateTotal)
        {
            // The shown total moves 5.5% of the gap per frame: counting from 0 toward 200 it shows
            // 11 after one frame, then snaps to the exact sum once less than 1 remains.
            currentTotal = Mathf.Lerp(currentTotal, totalReward, 0.055f);
            if ((totalReward - currentTotal) < 1)
            {
                currentTotal = totalReward;
            }
        }

        totalLabel.GetComponent<UILabel>().text = string.Format("+{0:0}", currentTotal);
    }

    public void CalculateFinal()
    {
        updateTotal = true;
        // Credits the totalReward from the latest Update, and each call credits it again.
        Economy.Instance.AddFM(totalReward);
    }

}
