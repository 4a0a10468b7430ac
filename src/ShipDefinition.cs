using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One ship of the database: its prefab, its base properties and the upgrades added to it.
/// </summary>
public class ShipDefinition
{
    public int ID;
    public int tier;
    public GameObject prefab;
    public ShipProperties baseProperties;
    public List<UpgradeDefinition> upgrades = new List<UpgradeDefinition>();

    public void AddUpgrade(UpgradeDefinition upgrade)
    {
        upgrades.Add(upgrade);
    }

    /// <summary>
    /// The base properties plus those of every upgrade added.
    /// </summary>
    public ShipProperties GetCurrentProperties()
    {
        ShipProperties current = new ShipProperties();
        current.potency = baseProperties.potency;
        current.agravity = baseProperties.agravity;
        current.weight = baseProperties.weight;
        current.nitroTime = baseProperties.nitroTime;

        foreach (UpgradeDefinition upgrade in upgrades)
        {
            current.potency += upgrade.properties.potency;
            current.agravity += upgrade.properties.agravity;
            current.weight += upgrade.properties.weight;
            current.nitroTime += upgrade.properties.nitroTime;
        }
        return current;
    }
}
