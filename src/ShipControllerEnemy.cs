/*
 * Drives the enemy ship's gear changes. StartRace sets RPM to the maximum and shifts up once.
 * After that, Update shifts again once RPM reaches seven eighths of maxRPM and at least 2 seconds
 * have passed since the last shift. With maxRPM 8000, the threshold is 7000.
 */
using UnityEngine;

public class ShipControllerEnemy : MonoBehaviour
{

    ShipController controller;
    float changeTimer;

    bool racing;

    void StartRace()
    {
        controller = gameObject.GetComponent<ShipController>();
        racing = true;
        controller.currentRPM = controller.maxRPM;
        changeTimer = 2;
        controller.GearUp();
       
    }

    void Update()
    {
        if (racing)
        {
            changeTimer -= Time.deltaTime;

            if (controller.currentRPM >= controller.maxRPM - (controller.maxRPM / 8) && changeTimer <= 0)
            {
                controller.GearUp();

                changeTimer = 2;
            }
        }
    }
}
