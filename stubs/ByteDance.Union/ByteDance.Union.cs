// Stand-in for the ad SDK (ByteDance.Union): no ad service is reached. A load request is served
// one ad a frame later; showing an ad plays it to its end through the interaction listener (shown,
// video complete, reward verify, closed), with rewardVerify false since no server verifies a
// reward here.
using System.Collections.Generic;
using UnityEngine;

namespace ByteDance.Union
{
    public enum AdOrientation { Vertical, Horizontal }

    public interface IRewardVideoAdListener
    {
        void OnError(int code, string message);
        void OnRewardVideoAdLoad(RewardVideoAd ad);
        void OnRewardVideoCached();
    }

    public interface IRewardAdInteractionListener
    {
        void OnAdShow();
        void OnAdVideoBarClick();
        void OnAdClose();
        void OnVideoComplete();
        void OnVideoError();
        void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName);
    }

    public interface IAppDownloadListener
    {
        void OnIdle();
        void OnDownloadActive(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadPaused(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadFailed(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadFinished(long totalBytes, string fileName, string appName);
        void OnInstalled(string fileName, string appName);
    }

    public sealed class AdSlot
    {
        internal string codeId, rewardName;
        internal int rewardAmount;

        public sealed class Builder
        {
            readonly AdSlot slot = new AdSlot();
            public Builder SetCodeId(string id) { slot.codeId = id; return this; }
            /// <summary>
            /// SetSupportDeepLink, SetAdCount, SetImageAcceptedSize, SetUserID, SetMediaExtra and
            /// SetOrientation store nothing in this stub, so they change no load; in the ad SDK
            /// they become part of the ad request.
            /// </summary>
            public Builder SetSupportDeepLink(bool support) { return this; }
            public Builder SetAdCount(int count) { return this; }
            public Builder SetImageAcceptedSize(int width, int height) { return this; }
            public Builder SetRewardName(string name) { slot.rewardName = name; return this; }
            public Builder SetRewardAmount(int amount) { slot.rewardAmount = amount; return this; }
            public Builder SetUserID(string id) { return this; }
            public Builder SetMediaExtra(string extra) { return this; }
            public Builder SetOrientation(AdOrientation orientation) { return this; }
            public AdSlot Build() { return slot; }
        }
    }

    public sealed class RewardVideoAd
    {
        readonly AdSlot slot;
        IRewardAdInteractionListener interaction;
        internal RewardVideoAd(AdSlot slot) { this.slot = slot; }
        public void SetRewardAdInteractionListener(IRewardAdInteractionListener listener) { interaction = listener; }
        /// <summary>
        /// The download listener is dropped, so it never hears of an app download, unlike the ad
        /// SDK, which reports downloads for download ads.
        /// </summary>
        public void SetDownloadListener(IAppDownloadListener listener) { }
        public void ShowRewardVideoAd()
        {
            if (interaction == null) return;
            interaction.OnAdShow();
            interaction.OnVideoComplete();
            interaction.OnRewardVerify(false, slot.rewardAmount, slot.rewardName);
            interaction.OnAdClose();
        }
    }

    public sealed class AdNative
    {
        static readonly List<KeyValuePair<AdSlot, IRewardVideoAdListener>> requests = new List<KeyValuePair<AdSlot, IRewardVideoAdListener>>();

        static AdNative()
        {
            Host.OnReset += () => requests.Clear();
            Host.OnUpdate += () =>
            {
                KeyValuePair<AdSlot, IRewardVideoAdListener>[] served = requests.ToArray();
                requests.Clear();
                foreach (KeyValuePair<AdSlot, IRewardVideoAdListener> r in served) Host.Guard(() => r.Value.OnRewardVideoAdLoad(new RewardVideoAd(r.Key)));
            };
        }

        public void LoadRewardVideoAd(AdSlot slot, IRewardVideoAdListener listener) { requests.Add(new KeyValuePair<AdSlot, IRewardVideoAdListener>(slot, listener)); }
    }

    public static class SDK
    {
        public static AdNative CreateAdNative() { return new AdNative(); }
    }
}
