/*
 * Rewarded video ad client contract with bid floor, orientation, Load, IsReady, Show and Destroy.
 * Beyond the usual load, show, click, close and failure events it reports video start and
 * completion, and OnRewarded carries RewardedEventArgs.
 */
using System;
using Dsp.Api;

namespace Dsp.Common
{
    public interface IRewardedVideoClient
    {
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<EventArgs> OnAdShown;

        event EventHandler<EventArgs> OnAdClicked;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnVideoStarted;

        event EventHandler<EventArgs> OnVideoCompleted;

        event EventHandler<RewardedEventArgs> OnRewarded;

        void SetBidFloor(float bid);

        void SetOrientation(int orientation);

        void Load();

        bool IsReady();

        void Show();

        void Destroy();
    }
}
