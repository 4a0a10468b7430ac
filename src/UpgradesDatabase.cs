/*
 * Loads every row of upgrades.csv into a list the first time Instance is used, then finds an
 * upgrade by type and tier.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The upgrades of Resources/upgrades.csv: type, tier (1 to 6), potency, agravity, weight,
/// nitroTime, after a header row.
/// </summary>
public class UpgradesDatabase
{
    static UpgradesDatabase instance;

    List<UpgradeDefinition> upgrades = new List<UpgradeDefinition>();

    public static UpgradesDatabase Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UpgradesDatabase();
                instance.Load();
            }
            return instance;
        }
    }

    void Load()
    {
        string[,] grid = CSVReader.SplitCsvGrid(Resources.Load<TextAsset>("upgrades").text);

        // Rows start at 1 and end at the first row whose type column is empty.
        for (int y = 1; !string.IsNullOrEmpty(grid[0, y]); y++)
        {
            UpgradeDefinition upgrade = new UpgradeDefinition();
            // Enum.Parse is case-sensitive, and a type name not in UpgradeType throws.
            upgrade.type = (UpgradeType)System.Enum.Parse(typeof(UpgradeType), grid[0, y]);
            upgrade.tier = int.Parse(grid[1, y]);
            upgrade.properties = ShipProperties.FromCsv(grid, y);
            upgrades.Add(upgrade);
        }
    }

    public UpgradeDefinition GetUpgradeData(UpgradeType type, int tier)
    {
        // Find returns the first row with this type and tier, so on duplicate rows the earlier one
        // wins. A pair not in the file gives null.
        return upgrades.Find(u => u.type == type && u.tier == tier);
    }
}
