using System.Collections.Generic;

/// <summary>The callbacks waiting for the game server's messages, by message id.</summary>
public class MsgCallManager
{
    private static Dictionary<int, System.Action<object>> _callbacks = new Dictionary<int, System.Action<object>>();

    public static void RemoveAllCallback()
    {
        _callbacks.Clear();
    }

    public static void Dispose()
    {
        RemoveAllCallback();
    }
}
