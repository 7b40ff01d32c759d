/*
 * Timed HP ad boost: start and end toggle the shared HP flag behind GetADHPRatio and broadcast
 * OnPowerEnhance with the new state.
 */
using Qarth;

namespace SydaTia.Game
{
    public class PowerUpAdHandler : PersistentlyAdEffectHandler
    {
        public PowerUpAdHandler(AdType adType) : base(adType)
        {
            // Inherited per-add time: 2 * 60 = 120.
            m_PerAddTime = 2 * 60;
        }

        protected override void StartAdEffect()
        {
            base.StartAdEffect();
            AdEffectParams.isInHPAdEnhance = true;
            // Sent after the flag changes, so handlers see the updated ratio.
            TSingleton<EventSystem>.S.Send(EventID.OnPowerEnhance, true);
        }

        protected override void EndAdEffect()
        {
            base.EndAdEffect();
            AdEffectParams.isInHPAdEnhance = false;
            TSingleton<EventSystem>.S.Send(EventID.OnPowerEnhance, false);
        }

        public override void OnTick(int count)
        {
            base.OnTick(count);
        }
    }
}
