using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Base for the timed ad boosts: each ad adds m_PerAddTime seconds (up to Define.AD_MAX_TIME),
    /// the time left ticks down once a second (TimeUpdateMgr), and the effect starts when time is
    /// added from zero and ends when it runs out.
    /// </summary>
    public abstract class PersistentlyAdEffectHandler : IAdEffectHandler
    {
        protected float m_PerAddTime;
        private float m_LeftTime;
        private AdType m_AdType;

        public PersistentlyAdEffectHandler(AdType adType)
        {
            m_AdType = adType;
        }

        /// <summary>
        /// True while the boost runs.
        /// </summary>
        public bool GetIsShowAd
        {
            get { return m_LeftTime > 0; }
        }

        public virtual void Handle(object[] args)
        {
            bool isRunning = m_LeftTime > 0;
            m_LeftTime = Mathf.Min(m_LeftTime + m_PerAddTime, Define.AD_MAX_TIME);
            if (!isRunning)
            {
                StartAdEffect();
            }
        }

        public AdType GetAdType()
        {
            return m_AdType;
        }

        public float GetLeftTime()
        {
            return m_LeftTime;
        }

        /// <summary>
        /// count is the number of seconds passed since the last tick.
        /// </summary>
        public virtual void OnTick(int count)
        {
            if (m_LeftTime <= 0)
            {
                return;
            }
            m_LeftTime = Mathf.Max(m_LeftTime - count, 0);
            if (m_LeftTime <= 0)
            {
                EndAdEffect();
            }
        }

        protected virtual void StartAdEffect()
        {
            Log.i("Ad effect start: " + m_AdType);
        }

        protected virtual void EndAdEffect()
        {
            Log.i("Ad effect end: " + m_AdType);
        }
    }
}
