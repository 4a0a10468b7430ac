/// <summary>
/// What ShipController reads of a ship. An upgrade adds its own values to these.
/// </summary>
[System.Serializable]
public class ShipProperties
{
    public float potency;
    public float agravity;
    public float weight;
    public float nitroTime;
}
