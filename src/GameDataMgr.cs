/// <summary>The player's game data, as the game server sends it.</summary>
public class GameDataMgr
{
    public static void ClearAll()
    {
    }
}
