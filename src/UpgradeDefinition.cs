/// <summary>
/// One upgrade of one type at one tier, and what it adds to the ship's properties.
/// </summary>
public class UpgradeDefinition
{
    public UpgradeType type;
    public int tier;
    public ShipProperties properties;
}
