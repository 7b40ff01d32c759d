/*
 * Marks an integer goal as done once the player's coin count reaches it, and reports the current
 * count and the target as plain strings for display.
 */
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    public class CollectCatShitChecker : ConditionCheckerBase<int>
    {
        public override bool IsFinished()
        {
	        // The comparison is inclusive, so a target of 100 is already met at exactly 100 coins.
	        return TSingleton<GameDataMgr>.S.GetPlayerInfoData().GetCoinNum() >= m_TargetValue;
        }
        
        public override string GetCurrentValue()
        {
	        return TSingleton<GameDataMgr>.S.GetPlayerInfoData().GetCoinNum().ToString();
        }
        
        public override string GetTargetValue()
        {
	        return m_TargetValue.ToString();
        }
    }
}
