/*
 * Claiming this reward runs the base handling and then adds its integer value to the player's coin
 * count.
 */
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    public class CatShitRewardHandler : RewardHandlerBase<int>
    {
        public override void OnRewardClaimed()
        {
            base.OnRewardClaimed();

            TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddCoinNum(m_Value);
        }
    }
}
