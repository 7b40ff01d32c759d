using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// Gives the strategy that turns time spent offline into coins.
    /// </summary>
    public class OfflineRewardMgr : TSingleton<OfflineRewardMgr>
    {
        private IOfflineRewardStrategy m_Strategy;

        /// <summary>
        /// GameplayMgr asks for the reward at start, before WorldMgr runs Init.
        /// </summary>
        public IOfflineRewardStrategy OfflineReawrdStargegy
        {
            get
            {
                if (m_Strategy == null)
                {
                    Init();
                }
                return m_Strategy;
            }
        }

        public void Init()
        {
            m_Strategy = new IncomeOfflineRewardStrategy();
        }
    }
}
