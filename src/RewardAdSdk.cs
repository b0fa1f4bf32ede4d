/*
 * Keeps a queue of up to three loaded reward video ads from the ByteDance Union SDK and passes
 * their events to Lua through UIManager.CallLuaFuncParam, using "REWARDADSKD:" function names.
 * InitSlotId must run before LoadRewardAd, which sends enough requests to refill the queue. The
 * nested load listener attaches interaction and download listeners to each ad that arrives, then
 * appends it to the queue. ShowRewardAd removes the head ad from the queue and then plays it, so a
 * shown ad is not kept for reuse. The nested listeners reach the shared queue through the
 * singleton instance.
 */
using System;
using System.Collections.Generic;

using ByteDance.Union;

using SLua;

using UI.Controller;

using UnityEngine;

using Utils;

/// <summary>
/// 激励广告视频
/// </summary>
[CustomSingletonLuaClass]
public class RewardAdSdk : Singleton<RewardAdSdk>
{
    private AdNative adNative;

    private AndroidJavaObject activity;
    private AndroidJavaObject mNativeAdManager;
    /// <summary>
    /// Upper bound on queued ads; it limits both how many load requests go out and how many loaded
    /// ads are kept.
    /// </summary>
    private const int RewardAdMaxCount = 3;
    private AdNative AdNative
    {
        get
        {
            // Created on first use; creating it also empties the queue, so any ads held before
            // that point are dropped.
            if (adNative == null)
            {
                adNative = SDK.CreateAdNative();
                rewardAds.Clear();
            }
            return adNative;
        }
    }
    /// <summary>
    /// Used as a first-in, first-out queue: index 0 is the next ad to show.
    /// </summary>
    private List<RewardVideoAd> rewardAds = new List<RewardVideoAd>();
    /// <summary>
    /// Empty until InitSlotId is called; each load request is built with whatever value it holds at
    /// that moment.
    /// </summary>
    private string slotId = string.Empty;

    public void InitSlotId(string slotid)
    {
        slotId = slotid;
    }

    public int GetRewardsAdsCount()
    {
        return rewardAds.Count;
    }

    /// <summary>
    /// 加载激励广告视频
    /// </summary>
    public void LoadRewardAd(string rewardName, int rewardCount, string userid)
    {
        LoadCSJRewardAd(rewardName, rewardCount, userid);
    }

    /// <summary>
    /// 加载激励广告视频
    /// </summary>
    private void LoadCSJRewardAd(string rewardName, int rewardCount, string userid)
    {

        // A full queue makes the call log an error and send no request.
        if (rewardAds.Count >= RewardAdMaxCount)
        {
            Debug.LogError("广告已经加载");
        }
        else
        {
            // The bound is re-read on each pass; with one ad queued and none arriving meanwhile, 3
            // - 1 gives two requests.
            for (int i = 0; i < RewardAdMaxCount - rewardAds.Count; i++)
            {
                AdSlot adSlot = new AdSlot.Builder()
                .SetCodeId(slotId)//表示广告位ID
                .SetSupportDeepLink(true)//支持免下载广告
                .SetAdCount(2) //请求广告数量为1到3条
                .SetImageAcceptedSize(Screen.width, Screen.height)//这个参数设置即可，不影响个性化模板广告的大小
                .SetRewardName(rewardName) //奖励的名称
                .SetRewardAmount(rewardCount)  //奖励的数量
                .SetUserID(userid)//用户id,必传参数
                .SetMediaExtra("media_extra") //附加参数，可选
                .SetOrientation(AdOrientation.Vertical)
                .Build();

                // Each request gets its own listener; results arrive later through
                // OnRewardVideoAdLoad or OnError.
                AdNative.LoadRewardVideoAd(adSlot, new RewardVideoAdListener());
            }
        }


    }

    /// <summary>
    /// 播放激励广告视频
    /// </summary>
    public void ShowRewardAd()
    {

        // With nothing queued, Lua is told through RewardVideoUnLoad and no ad is shown.
        if (rewardAds.Count <= 0)
        {
            Debug.LogError("请先加载广告");
            UIManager.CallLuaFuncParam("REWARDADSKD:RewardVideoUnLoad", string.Empty, 0);
        }
        else
        {
            Debug.LogError("准备播放广告啦！！");
            // The head ad is held in a local before DisposeAds removes it from the queue, so it
            // can still be shown afterwards.
            RewardVideoAd rewardVideoAd = rewardAds[0];
            Singleton<RewardAdSdk>.getInstance().DisposeAds();//展示后销毁ad
            rewardVideoAd.ShowRewardVideoAd();//展示广告
        }
    }

    /// <summary>
    /// The NativeAdManager object and the current Unity activity are cached after the first lookup,
    /// so later calls return the same object without another JNI lookup.
    /// </summary>
    public AndroidJavaObject GetNativeAdManager()
    {
        if (mNativeAdManager != null)
        {
            return mNativeAdManager;
        }

        if (activity == null)
        {
            AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            activity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
        }
        AndroidJavaClass nativeAdManagerClass = new AndroidJavaClass("com.bytedance.android.NativeAdManager");
        mNativeAdManager = nativeAdManagerClass.CallStatic<AndroidJavaObject>("getNativeAdManager");
        return mNativeAdManager;
    }

    /// <summary>
    /// Removes the head of the queue; does nothing when the queue is empty.
    /// </summary>
    public void DisposeAds()
    {
        if (rewardAds.Count > 0)
        {
            rewardAds[0] = null;
            rewardAds.RemoveAt(0);
        }
    }

    /// <summary>
    /// 广告加载监听
    /// </summary>
    private class RewardVideoAdListener : IRewardVideoAdListener
    {
        public RewardVideoAdListener()
        {
            Debug.LogError("广告开始加载");
        }

        /// <summary>
        /// Errors are only logged; Lua gets no callback for a failed load.
        /// </summary>
        public void OnError(int code, string message)
        {
            Debug.LogError("OnRewardError: " + message + " code:" + code);
        }

        public void OnRewardVideoAdLoad(RewardVideoAd ad)
        {
            Debug.Log("OnRewardVideoAdLoad");
            // Listeners are attached before the ad is queued, so they are in place when
            // ShowRewardAd plays it.
            ad.SetRewardAdInteractionListener(new RewardAdInteractionListener());
            ad.SetDownloadListener(new AppDownloadListener());
            // Loaded ads go on the tail while ShowRewardAd takes the head, so ads play in load
            // order. An ad that arrives on a full queue is dropped.
            if (Singleton<RewardAdSdk>.getInstance().rewardAds.Count >= RewardAdMaxCount)
                return;
            Singleton<RewardAdSdk>.getInstance().rewardAds.Add(ad);
            UIManager.CallLuaFuncParam("REWARDADSKD:RewardVideoLoaded", string.Empty, 0);
        }

        public void OnRewardVideoCached()
        {
            Debug.Log("OnRewardVideoCached");
        }
    }

    /// <summary>
    /// 广告回调
    /// </summary>
    private class RewardAdInteractionListener : IRewardAdInteractionListener
    {
        public RewardAdInteractionListener()
        {
        }

        public void OnAdShow()
        {
            Debug.Log("rewardVideoAd show");
            UIManager.CallLuaFuncParam("REWARDADSKD:RewardVideoShow", string.Empty, 0);
        }
        public void OnAdVideoBarClick()
        {
            Debug.Log("rewardVideoAd bar click");
        }
        public void OnAdClose()
        {
            Debug.Log("rewardVideoAd close");
            UIManager.CallLuaFuncParam("REWARDADSKD:RewardVideoPlayClose", string.Empty, 0);
        }

        public void OnVideoComplete()
        {
            Debug.Log("rewardVideoAd complete");
            // Passes 2 as the numeric argument, where every other Lua call here passes 0.
            UIManager.CallLuaFuncParam("REWARDADSKD:RewardVideoPlayComplete", string.Empty, 2);
        }

        public void OnVideoError()
        {
            Debug.LogError("rewardVideoAd error");
            UIManager.CallLuaFuncParam("REWARDADSKD:RewardVideoPlayError", string.Empty, 0);
        }

        public void OnRewardVerify(bool rewardVerify, int rewardAmount, String rewardName)
        {
            Debug.Log("verify:" + rewardVerify + " amount:" + rewardAmount + " name:" + rewardName);
            // Lua hears of a reward only when the SDK verified it.
            if (rewardVerify)
                UIManager.CallLuaFuncParam("REWARDADSKD:RewardVerify", string.Empty, 0);
        }
    }

    // 下载状态监听
    private class AppDownloadListener : IAppDownloadListener
    {
        public AppDownloadListener()
        {
        }

        public void OnIdle()
        {
        }

        public void OnDownloadActive(long totalBytes, long currBytes, String fileName, String appName)
        {
            Debug.Log("下载中，点击下载区域暂停");
        }

        public void OnDownloadPaused(long totalBytes, long currBytes, String fileName, String appName)
        {
            Debug.Log("下载暂停，点击下载区域继续");
        }

        public void OnDownloadFailed(long totalBytes, long currBytes, String fileName, String appName)
        {
            Debug.LogError("下载失败，点击下载区域重新下载");
            // A failed app download is reported to Lua under the RewardVideoLoadFailed name; it is
            // the only download event Lua hears about.
            UIManager.CallLuaFuncParam("REWARDADSKD:RewardVideoLoadFailed", string.Empty, 0);
        }

        public void OnDownloadFinished(long totalBytes, String fileName, String appName)
        {
            Debug.Log("下载完成，点击下载区域重新下载");
        }

        public void OnInstalled(String fileName, String appName)
        {
            Debug.Log("安装完成，点击下载区域打开");
        }
    }
}
