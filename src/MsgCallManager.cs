/// <summary>The callbacks waiting for the game server's messages; there is no game server here, so
/// none wait.</summary>
public class MsgCallManager
{
    public static void RemoveAllCallback()
    {
    }

    public static void Dispose()
    {
        RemoveAllCallback();
    }
}
