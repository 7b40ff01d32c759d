using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// Holds one effect handler per AdType and applies an ad's reward through it.
    /// </summary>
    public class AdEffectHandleMgr : TSingleton<AdEffectHandleMgr>
    {
        private Dictionary<AdType, IAdEffectHandler> m_HandlerMap = new Dictionary<AdType, IAdEffectHandler>();

        /// <summary>
        /// Builds the handlers once; later calls keep them, so panels that already hold a handler
        /// see the same one ticking.
        /// </summary>
        public void Init()
        {
            if (m_HandlerMap.Count > 0)
            {
                return;
            }
            AddHandler(new PowerUpAdHandler(AdType.PowerUp));
            AddHandler(new InstantMethodAdHandler(AdType.SummonGiant));
            AddHandler(new InstantMethodAdHandler(AdType.SummonReinforcements));
            AddHandler(new InstantCoinAdHandler(AdType.Supply));
            AddHandler(new SummonPowerUpAdHandler(AdType.SummonPowerUp));
            AddHandler(new DoubleSummonAdHandler(AdType.AutoDoubleSummon));
            AddHandler(new DoubleIncomeAdHandler(AdType.DoubleIncome));
            AddHandler(new InstantCoinAdHandler(AdType.InstantCoin));
        }

        public void Handle(AdType adType, params object[] args)
        {
            GetAdHandler(adType).Handle(args);
        }

        public IAdEffectHandler GetAdHandler(AdType adType)
        {
            // Panels may ask before WorldMgr runs Init.
            Init();
            return m_HandlerMap[adType];
        }

        private void AddHandler(IAdEffectHandler handler)
        {
            m_HandlerMap.Add(handler.GetAdType(), handler);
        }
    }
}
