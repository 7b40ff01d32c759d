using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// Reports a 0/1 flag. IsFinished always returns false, so the value stays "0" of "1".
    /// </summary>
    public class MapUnlockChecker : ConditionCheckerBase<int>
    {
        public override bool IsFinished()
        {
            return false;
        }
        public override string GetCurrentValue()
        {
            if (!IsFinished())
            {
                return "0";
            }
            else
            {
                return "1";
            }
        }
        public override string GetTargetValue()
        {
            return "1";
        }
    }
}
