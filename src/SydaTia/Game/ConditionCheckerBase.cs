using System;
using System.Globalization;

namespace SydaTia.Game
{
    /// <summary>
    /// Base of the task condition checkers: Init reads the table's condition value as T.
    /// </summary>
    public abstract class ConditionCheckerBase<T> : IConditionChecker
    {
        protected T m_TargetValue;

        public virtual void Init(string targetValue)
        {
            m_TargetValue = (T)Convert.ChangeType(targetValue, typeof(T), CultureInfo.InvariantCulture);
        }

        public abstract bool IsFinished();
        public abstract string GetTargetValue();
        public abstract string GetCurrentValue();

        /// <summary>
        /// 1 when finished, else current over target when both read as numbers, else 0.
        /// </summary>
        public virtual float GetProgressPercent()
        {
            if (IsFinished())
            {
                return 1f;
            }
            double current, target;
            if (double.TryParse(GetCurrentValue(), NumberStyles.Float, CultureInfo.InvariantCulture, out current)
                && double.TryParse(GetTargetValue(), NumberStyles.Float, CultureInfo.InvariantCulture, out target)
                && target > 0)
            {
                return (float)(current / target);
            }
            return 0f;
        }
    }
}
