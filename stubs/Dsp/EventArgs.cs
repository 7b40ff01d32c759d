// Stand-in for the Dsp ad SDK (Dsp.Api): the event arguments its ad clients raise.
using System;

namespace Dsp.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class NativeDataEventArgs : EventArgs
    {
    }

    public class RewardedEventArgs : EventArgs
    {
    }
}
