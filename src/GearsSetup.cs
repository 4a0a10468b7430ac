using UnityEngine;

/// <summary>
/// One gear's tuning. RPM values are compared with ShipController.currentRPM; rpmConservation and
/// the bonuses are seconds along the gear's RPM curve.
/// </summary>
[System.Serializable]
public class Gear
{
    public float timeForMax;
    public float goodGearMin;
    public float goodGearMax;
    public float perfectGearMin;
    public float perfectGearMax;
    public float rpmConservation;
    public float perfectBonus;
    public float goodBonus;
}

/// <summary>
/// The gears of a ship prefab, 0 (neutral) to 5.
/// </summary>
public class GearsSetup : MonoBehaviour
{
    public Gear[] gears;
}
