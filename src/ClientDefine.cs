/// <summary>The client program's own definitions.</summary>
public class ClientDefine
{
    /// <summary>The program version of this client, compared with the version server's listing.</summary>
    public const int LOCAL_PROGRAM_VERSION = 1;
}
