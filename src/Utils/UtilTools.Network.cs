namespace Utils
{
    public partial class UtilTools
    {
        /// <summary>The device's network: 1 is Wi-Fi, 2 a mobile network, 0 none. This machine's
        /// network counts as Wi-Fi.</summary>
        public static int GetCurrentNetworkType()
        {
            return 1;
        }
    }
}
