/*
 * On StartRace, notifies shiftController with OnShift and makes the first upshift on the sibling
 * ShipController.
 */
using UnityEngine;

public class ShipControllerPlayer : MonoBehaviour
{

    ShipController controller;
    public GameObject shiftController;
    float changeTimer;

    bool racing;

    void StartRace()
    {
        controller = gameObject.GetComponent<ShipController>();
        racing = true;
        shiftController.SendMessage("OnShift");
        controller.GearUp();

    }
}
