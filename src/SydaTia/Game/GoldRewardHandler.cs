/*
 * On claim, after the base handling, adds the reward value to the player's coins.
 */
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class GoldRewardHandler : RewardHandlerBase<double>
    {
        public override void OnRewardClaimed()
        {
            base.OnRewardClaimed();

            TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddCoinNum(m_Value);
        }
    }
}
