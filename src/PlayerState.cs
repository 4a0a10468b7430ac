/// <summary>
/// What the player has: the current ship and the tier (0 to 6) of each upgrade, indexed by
/// UpgradeType.
/// </summary>
[System.Serializable]
public class PlayerStateData
{
    // 0 is the ID of the first ship in ships.csv.
    public int currentShip = 0;
    public int[] tiers = new int[8];
}

/// <summary>
/// The player's saved state, loaded once through GameSerializer.
/// </summary>
public class PlayerState
{
    static PlayerState instance;

    PlayerStateData data;

    public static PlayerState Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PlayerState();
                instance.data = GameSerializer.Instance.GetElement<PlayerStateData>("playerState") ?? new PlayerStateData();
            }
            return instance;
        }
    }

    public int GetCurrentShip()
    {
        return data.currentShip;
    }

    public int GetCurrentTier(UpgradeType type)
    {
        return data.tiers[(int)type];
    }
}
