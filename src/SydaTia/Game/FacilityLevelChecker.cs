/*
 * Splits a target shaped like "3_10" into a facility id and a level during Init. IsFinished always
 * returns false and the current value is always "0", so progress stays at zero for any positive
 * level.
 */
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    public class FacilityLevelChecker : ConditionCheckerBase<string>
    {
        //target value pattern equals "3_10",mean facility of id "3" at level 10
        private int m_FacilityId = -1;
        private int m_Level = -1;

        public override void Init(string targetValue)
        {
            base.Init(targetValue);
            var array = targetValue.Split('_');
            // A value without exactly two parts logs an error and leaves both fields at -1, and a
            // part that is not a number makes int.Parse throw.
            if(array.Length == 2)
            {
                m_FacilityId = int.Parse(array[0]);
                m_Level= int.Parse(array[1]);
            }
            else
            {
                Log.e("FacilityLevelChecker target value pattern wrong:"+targetValue);
            }
        }
        public override bool IsFinished()
        {
            return false;
        }

        public override string GetCurrentValue()
        {
            return "0";
        }
        public override string GetTargetValue()
        {
            return m_Level.ToString();
        }

        public override float GetProgressPercent()
        {
            // A level of 10 gives 0 / 10 = 0, a level left at -1 gives -0, and a level of 0 gives
            // NaN from 0 / 0.
            return float.Parse(GetCurrentValue()) / m_Level;
        }
    }
}
