/*
 * Base for one-shot ad rewards: stores the ad type; subclasses apply the reward in Handle.
 */
namespace SydaTia.Game
{
    public abstract class InstantlyAdEffectHandler : IAdEffectHandler
    {
        private AdType m_AdType;

        public InstantlyAdEffectHandler(AdType adType)
        {
            m_AdType = adType;
        }

        public virtual void Handle(object[] args)
        {
        }

        public AdType GetAdType()
        {
            return m_AdType;
        }

        /// <summary>
        /// Zero because an instant reward has no duration.
        /// </summary>
        public float GetLeftTime()
        {
            return 0;
        }

    }
}
