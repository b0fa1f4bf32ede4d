/*
 * Static accessor returning the shared RewardAdSdk from Singleton<RewardAdSdk>.
 */
using UnityEngine;
using Utils;

public class RewardAdSdk_STUB : MonoBehaviour {
    public static RewardAdSdk getInstance() {
        return Singleton<RewardAdSdk>.getInstance();
    }
}
