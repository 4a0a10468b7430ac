/// <summary>
/// The rival's difficulty, which Program parses from the command line by exact name.
/// </summary>
public enum GameDifficulty
{
    EASY,
    NORMAL,
    DIFFICULT
}
