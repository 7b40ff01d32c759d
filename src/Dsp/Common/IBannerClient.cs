/*
 * Banner ad client contract: bid floor and size style, Request, Show at an x, y position, Hide and
 * Destroy; outcomes arrive as load, show, click, close and failure events.
 */
using System;
using Dsp.Api;

namespace Dsp.Common
{
    public interface IBannerClient
    {
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<EventArgs> OnAdShown;

        event EventHandler<EventArgs> OnAdClicked;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        void Request();

        void Destroy();

        void SetBidFloor(float bid);

        void SetBannerSize(int style);

        void Show(int x, int y);

        void Hide();
    }
}
