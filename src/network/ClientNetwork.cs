namespace network.protobuf
{
    public class ClientNetwork
    {
        /// <summary>True once the player has logged out of the game server.</summary>
        public static bool _bLoginOut = false;
    }
}
