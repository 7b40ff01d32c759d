/*
 * Marks a double goal as done once the player's coin count reaches it, and formats both the
 * current count and the target through StringHelper.MinifyFormat for display.
 */
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    public class CollectCoinChecker : ConditionCheckerBase<double>
    {
        public override bool IsFinished()
        {
	        // The comparison is inclusive, so the target itself counts as reached.
	        return TSingleton<GameDataMgr>.S.GetPlayerInfoData().GetCoinNum() >= m_TargetValue;
        }
        
        public override string GetCurrentValue()
        {
	        return StringHelper.MinifyFormat(TSingleton<GameDataMgr>.S.GetPlayerInfoData().GetCoinNum());
        }
        
        public override string GetTargetValue()
        {
	        return StringHelper.MinifyFormat(m_TargetValue);
        }
    }
}
