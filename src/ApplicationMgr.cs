using UnityEngine;

public class ApplicationMgr
{
    /// <summary>Skips the version check (the game is entered at once).</summary>
    public static bool _DoNotCheckVersion = false;

    /// <summary>Ends the program, so that it starts afresh on the updated resources.</summary>
    public static void KillSelf()
    {
        Application.Quit();
    }
}
