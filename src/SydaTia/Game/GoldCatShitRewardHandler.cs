using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class GoldCatShitRewardHandler : RewardHandlerBase<int>
    {
        /// <summary>
        /// Pays the reward into the diamond balance, not coins.
        /// </summary>
        public override void OnRewardClaimed()
        {
            base.OnRewardClaimed();

            // The base claim step runs first, then the diamond count is added.
            TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddDiamondNum(m_Value);
        }
    }
}
