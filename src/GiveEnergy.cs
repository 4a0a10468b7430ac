/*
 * Drives a repeating timed energy reward through TimeScheduleManager under the "daily_energy" key.
 * Update registers the event when it is absent, shows a countdown while it runs, and opens the
 * reward popup once it finishes. CollectReward grants totalEnergy, registers the event again and
 * closes the popup, which starts the next cycle.
 */
using UnityEngine;

public class GiveEnergy : MonoBehaviour
{
    public GameObject rewardWindow;
    public GameObject timerLabel;

    public float totalEnergy;
    public float totalHours;

    bool screenShown;

    // Update is called once per frame
    void Update()
    {
       if(TimeScheduleManager.Instance.EventExists("daily_energy"))
        {
            if(TimeScheduleManager.Instance.IsEventFinished("daily_energy"))
            {
                ShowRewardScreen();
            }
            else
            {
                UpdateTimers();
            }
        }
       else
        {
            // The duration is in seconds, so totalHours 24 registers 86400.
            TimeScheduleManager.Instance.RegisterEvent("daily_energy", 3600 * totalHours);
        }
    }

    void ShowRewardScreen()
    {
        // screenShown keeps the popup from being reopened on every frame while the finished event
        // waits for collection.
        if(!screenShown)
        {
            screenShown = true;
            rewardWindow.GetComponent<PopupController>().Show();
        }
    }

    void HideRewardScreen()
    {
        screenShown = false;
        rewardWindow.GetComponent<PopupController>().Hide();
    }

    void UpdateTimers()
    {
        // The label is built as h:mm:ss from these seconds, so 3725 remaining shows 1:02:05.
        float remaining = TimeScheduleManager.Instance.GetEventPedingTime("daily_energy");

        // 1 hr 60 min 3600 segs

        timerLabel.GetComponent<UILabel>().text = string.Format("{0:0}:{1:00}:{2:00}", Mathf.Floor(remaining/3600), Mathf.Floor((remaining%3600)/60), Mathf.Floor(remaining%60));
    }

    public void CollectReward()
    {
        Economy.Instance.AddEnergy(totalEnergy);
        TimeScheduleManager.Instance.RegisterEvent("daily_energy", 3600 * totalHours);
        HideRewardScreen();
    }
}
