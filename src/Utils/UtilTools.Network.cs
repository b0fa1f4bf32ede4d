using UnityEngine;

namespace Utils
{
    public partial class UtilTools
    {
        /// <summary>The device's network: 1 is Wi-Fi (a local area network), 2 a mobile network, 0 none.</summary>
        public static int GetCurrentNetworkType()
        {
            switch (Application.internetReachability)
            {
                case NetworkReachability.ReachableViaLocalAreaNetwork: return 1;
                case NetworkReachability.ReachableViaCarrierDataNetwork: return 2;
                default: return 0;
            }
        }
    }
}
