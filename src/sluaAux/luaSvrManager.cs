namespace sluaAux
{
    /// <summary>Owns the game's Lua state.</summary>
    public class luaSvrManager : Utils.Singleton<luaSvrManager>
    {
    }
}
