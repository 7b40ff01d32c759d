using System;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// Shows the game's ads through AdsMgr: rewarded videos call back on reward or failure, and
    /// each reward is counted in the saved lifetime ad count.
    /// </summary>
    public class ADShowControl : TSingleton<ADShowControl>
    {
        private const string DEFAULT_REWARD_PLACEMENT = "Reward0";

        public bool IsADRewardReady()
        {
            return AdsMgr.S.IsRewardVideoReady(DEFAULT_REWARD_PLACEMENT);
        }

        /// <summary>
        /// tag names the place the ad is shown from (for the log); with no ad ready the "No Ad"
        /// message shows and fail is called.
        /// </summary>
        public void ShowIncentiveAD(Action success, string tag, Action fail = null, string placement = DEFAULT_REWARD_PLACEMENT)
        {
            if (!AdsMgr.S.IsRewardVideoReady(placement))
            {
                TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("No Ad"));
                fail?.Invoke();
                return;
            }
            Log.i("Show reward ad: " + tag);
            AdsMgr.S.PlayRewardVideo(placement, isRewarded =>
            {
                if (isRewarded)
                {
                    TSingleton<GameDataMgr>.S.GetGameData().AddLifetimeAdCount();
                    success?.Invoke();
                }
                else
                {
                    fail?.Invoke();
                }
            });
        }

        public void ShowInterAD(string tag, string placement)
        {
            Log.i("Show interstitial ad: " + tag);
            AdsMgr.S.ShowInterstitial(placement);
        }
    }
}
