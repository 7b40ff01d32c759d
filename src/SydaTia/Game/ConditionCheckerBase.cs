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
        /// 1 when finished, else current over target when both read as numbers (plain or in
        /// StringHelper.MinifyFormat's short form, e.g. "1.5K"), else 0.
        /// </summary>
        public virtual float GetProgressPercent()
        {
            if (IsFinished())
            {
                return 1f;
            }
            double current, target;
            if (TryReadValue(GetCurrentValue(), out current) && TryReadValue(GetTargetValue(), out target) && target > 0)
            {
                return (float)(current / target);
            }
            return 0f;
        }

        private static readonly string[] s_Units = { "", "K", "M", "B", "T" };

        // A shown value back to a number: "950", "1.5K", "2M", ... and past T "aa", "ab", ...
        private static bool TryReadValue(string text, out double value)
        {
            int end = text.Length;
            while (end > 0 && char.IsLetter(text[end - 1]))
            {
                end--;
            }
            string unit = text.Substring(end);
            int power = unit.Length == 2 ? 5 + (unit[0] - 'a') * 26 + (unit[1] - 'a') : Array.IndexOf(s_Units, unit);
            bool read = double.TryParse(text.Substring(0, end), NumberStyles.Float, CultureInfo.InvariantCulture, out value) && power >= 0;
            value *= Math.Pow(1000, power);
            return read;
        }
    }
}
