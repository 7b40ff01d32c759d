/*
 * Native ad loader whose results arrive as NativeDataEventArgs on success or through
 * OnAdFailedToLoad.
 */
using System;
using Dsp.Api;

namespace Dsp.Common
{
    public interface INativeAdClient
    {
        event EventHandler<NativeDataEventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        void SetBidFloor(float bid);

        void Load();

        void Destroy();
    }
}
