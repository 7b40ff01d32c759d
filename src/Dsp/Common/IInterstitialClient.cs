/*
 * Interstitial ad client contract with bid floor, Request, IsReady, Show and Destroy; load, show,
 * click, close and failure are reported through events.
 */
using System;
using Dsp.Api;

namespace Dsp.Common
{
    public interface IInterstitialClient
    {
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<EventArgs> OnAdShown;

        event EventHandler<EventArgs> OnAdClicked;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        void SetBidFloor(float bid);

        void Request();

        bool IsReady();

        void Show();

        void Destroy();
    }
}
