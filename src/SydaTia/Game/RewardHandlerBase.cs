using System;
using System.Globalization;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// Base of the task reward handlers: Init reads the table's reward value as T.
    /// </summary>
    public abstract class RewardHandlerBase<T> : IRewardHandler
    {
        protected T m_Value;

        public virtual void Init(string value)
        {
            m_Value = (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        public virtual void OnRewardClaimed()
        {
            Log.i("Reward claimed: " + GetType().Name + " " + m_Value);
        }
    }
}
