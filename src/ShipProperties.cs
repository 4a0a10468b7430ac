using System.Globalization;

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

    /// <summary>
    /// Reads potency, agravity, weight and nitroTime from columns 2 to 5 of a CSV row.
    /// </summary>
    public static ShipProperties FromCsv(string[,] grid, int y)
    {
        ShipProperties properties = new ShipProperties();
        properties.potency = float.Parse(grid[2, y], CultureInfo.InvariantCulture);
        properties.agravity = float.Parse(grid[3, y], CultureInfo.InvariantCulture);
        properties.weight = float.Parse(grid[4, y], CultureInfo.InvariantCulture);
        properties.nitroTime = float.Parse(grid[5, y], CultureInfo.InvariantCulture);
        return properties;
    }
}
