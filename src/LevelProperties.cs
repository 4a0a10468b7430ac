/// <summary>
/// The level chosen: the rival's difficulty and the galaxy index into SpawnGalaxy.galaxies.
/// </summary>
public class LevelProperties
{
    static LevelProperties instance;

    public GameDifficulty difficulty;
    public int galaxy;

    public static LevelProperties Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new LevelProperties();
            }
            return instance;
        }
    }
}
