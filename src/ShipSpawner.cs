/*
 * Creates this spawner's ship once, on the first Update, and hands the spawned model and its
 * ShipDefinition to a ShipController on the same GameObject if one exists. The player ship comes
 * from PlayerState's current ship and gets each upgrade type the player holds at a tier above 0.
 * The enemy ship is drawn at random from the player ship's tier, or forced by ID. Each upgrade
 * type may be added to it at a raised tier, with a chance set by the LevelProperties difficulty.
 */
using UnityEngine;

public class ShipSpawner : MonoBehaviour
{
    public bool spawnsPlayer;

    public bool forcesShip;
    public int forcedShipID;

    public int maxShipTier;
    public float upgradePosibility;

    bool initialized = false;
    ShipsDatabase database;

    GameObject spawnedShip;
    ShipDefinition spawnedProperties;


    void Start()
    {

    }

    void Update(){
        // initialized makes this block run a single time.
        if(!initialized)
        {
            database = ShipsDatabase.Instance;

            if(spawnsPlayer)
            {
                SpawnShip(database.GetShipModel(PlayerState.Instance.GetCurrentShip()));
                spawnedProperties = database.GetShipDataCopy( PlayerState.Instance.GetCurrentShip() );
                // This tag is what TriggerMessage uses to tell the ships apart.
                spawnedShip.tag = "Player";

                AddPlayerUpgrade(UpgradeType.AUXILIAR_ELECTRONIC);
                AddPlayerUpgrade(UpgradeType.COMPUTER);
                AddPlayerUpgrade(UpgradeType.GRAVITON);
                AddPlayerUpgrade(UpgradeType.MATERIALS);
                AddPlayerUpgrade(UpgradeType.PROPULSORS);
                AddPlayerUpgrade(UpgradeType.REACTOR);
                AddPlayerUpgrade(UpgradeType.STABILIZERS);
                AddPlayerUpgrade(UpgradeType.TURBONUKE);
            }
            else
            {
                // Draws a random ship from the player ship's tier; forcesShip replaces it below,
                // though the random draw still happens.
                spawnedProperties = database.GetShipDataCopy( database.GetShipTierRandom( database.GetShipData( PlayerState.Instance.GetCurrentShip() ).tier) .ID);

                if(forcesShip)
                {
                    spawnedProperties = database.GetShipDataCopy( forcedShipID );
                }

                SpawnShip(spawnedProperties.prefab);

                spawnedShip.tag = "Enemy";

                // These are the values for any other difficulty: a chance of 0 never adds an
                // upgrade, because Random.value is never below 0.
                int total = 1;
                float chance = 0;

                Debug.Log(">>>" + LevelProperties.Instance.difficulty);

                switch(LevelProperties.Instance.difficulty)
                {
                    case GameDifficulty.NORMAL:
                        total = 1;
                        chance = 0.2f;
                    break;

                    case GameDifficulty.DIFFICULT:
                        total = 2;
                        chance = 0.4f;
                    break;

                }

                // Each type aims total tiers above the player's tier, capped at 6, so a player
                // tier of 5 on DIFFICULT gives 7, clamped to 6.
                AddUpgradeTier( UpgradeType.AUXILIAR_ELECTRONIC, 
                               Mathf.Min(6, PlayerState.Instance.GetCurrentTier(UpgradeType.AUXILIAR_ELECTRONIC) + total), chance);
                AddUpgradeTier( UpgradeType.COMPUTER, 
                               Mathf.Min(6, PlayerState.Instance.GetCurrentTier(UpgradeType.COMPUTER) + total), chance);
                AddUpgradeTier( UpgradeType.GRAVITON, 
                               Mathf.Min(6, PlayerState.Instance.GetCurrentTier(UpgradeType.GRAVITON) + total), chance);
                AddUpgradeTier( UpgradeType.MATERIALS, 
                               Mathf.Min(6, PlayerState.Instance.GetCurrentTier(UpgradeType.MATERIALS) + total), chance);
                AddUpgradeTier( UpgradeType.PROPULSORS, 
                               Mathf.Min(6, PlayerState.Instance.GetCurrentTier(UpgradeType.PROPULSORS) + total), chance);
                AddUpgradeTier( UpgradeType.REACTOR, 
                               Mathf.Min(6, PlayerState.Instance.GetCurrentTier(UpgradeType.REACTOR) + total), chance);
                AddUpgradeTier( UpgradeType.STABILIZERS, 
                               Mathf.Min(6, PlayerState.Instance.GetCurrentTier(UpgradeType.STABILIZERS) + total), chance);
                AddUpgradeTier( UpgradeType.TURBONUKE, 
                               Mathf.Min(6, PlayerState.Instance.GetCurrentTier(UpgradeType.TURBONUKE) + total), chance);
            }

            initialized = true;

            if( gameObject.GetComponent<ShipController>() != null)
            {
                // SetShip is what lets the ShipController start its physics steps.
                gameObject.GetComponent<ShipController>().SetShip(spawnedShip, spawnedProperties);
            }
        }
    }

    void AddPlayerUpgrade( UpgradeType utype)
    {
        // Only tiers above 0 add upgrade data.
        if(PlayerState.Instance.GetCurrentTier(utype) > 0)
        {
            spawnedProperties.AddUpgrade( UpgradesDatabase.Instance.GetUpgradeData(utype, PlayerState.Instance.GetCurrentTier(utype)));
        }
    }

    void AddUpgradeTier( UpgradeType utype, int tier, float possibility)
    {
        // Each type rolls its own chance, so at 0.4 each upgrade is added independently about four
        // times in ten.
        float rand = Random.value;

        if(rand < possibility && tier > 0)
        {
            spawnedProperties.AddUpgrade( UpgradesDatabase.Instance.GetUpgradeData(utype, tier));
        }
    }

    void SpawnShip(GameObject source)
    {
        // The ship is placed at the spawner and parented to it, and its AutoRotate is disabled.
        spawnedShip = Instantiate (source, transform.position, transform.rotation) as GameObject;
        spawnedShip.GetComponent<AutoRotate>().enabled = false;
        spawnedShip.transform.parent = transform;
        // Every descendant, inactive ones included, takes the spawner's layer.
        foreach(Transform t in spawnedShip.GetComponentsInChildren<Transform>(true))
        {
            t.gameObject.layer = gameObject.layer;
        }
    }
}
