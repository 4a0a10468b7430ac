using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ships of Resources/ships.csv: ID, tier, potency, agravity, weight, nitroTime, prefab path,
/// after a header row.
/// </summary>
public class ShipsDatabase
{
    static ShipsDatabase instance;

    List<ShipDefinition> ships = new List<ShipDefinition>();

    public static ShipsDatabase Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ShipsDatabase();
                instance.Load();
            }
            return instance;
        }
    }

    void Load()
    {
        string[,] grid = CSVReader.SplitCsvGrid(Resources.Load<TextAsset>("ships").text);

        for (int y = 1; !string.IsNullOrEmpty(grid[0, y]); y++)
        {
            ShipDefinition ship = new ShipDefinition();
            ship.ID = int.Parse(grid[0, y]);
            ship.tier = int.Parse(grid[1, y]);
            ship.baseProperties = ShipProperties.FromCsv(grid, y);
            ship.prefab = Resources.Load<GameObject>(grid[6, y]);
            ships.Add(ship);
        }
    }

    public ShipDefinition GetShipData(int id)
    {
        return ships.Find(s => s.ID == id);
    }

    /// <summary>
    /// A copy with its own list of upgrades, so that adding to it leaves the database's ship alone.
    /// </summary>
    public ShipDefinition GetShipDataCopy(int id)
    {
        ShipDefinition ship = GetShipData(id);
        ShipDefinition copy = new ShipDefinition();
        copy.ID = ship.ID;
        copy.tier = ship.tier;
        copy.prefab = ship.prefab;
        copy.baseProperties = ship.baseProperties;
        copy.upgrades.AddRange(ship.upgrades);
        return copy;
    }

    public GameObject GetShipModel(int id)
    {
        return GetShipData(id).prefab;
    }

    public ShipDefinition GetShipTierRandom(int tier)
    {
        List<ShipDefinition> inTier = ships.FindAll(s => s.tier == tier);
        return inTier[Random.Range(0, inTier.Count)];
    }
}
