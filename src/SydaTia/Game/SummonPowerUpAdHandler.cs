/*
 * Timed summon-count ad boost: start and end toggle the shared summon-count flag, then have
 * OurCampMgr recompute summon power.
 */
using Qarth;

namespace SydaTia.Game
{
    public class SummonPowerUpAdHandler : PersistentlyAdEffectHandler
    {
        public SummonPowerUpAdHandler(AdType adType) : base(adType)
        {
            // Inherited per-add time: 2 * 60 = 120.
            m_PerAddTime = 2 * 60;
        }

        protected override void StartAdEffect()
        {
            base.StartAdEffect();
            AdEffectParams.isInSummonCountAdEnhance = true;
            // The flag is set first so the recompute runs with the boost already on.
            TSingleton<OurCampMgr>.S.UpdateSummonPower();
        }

        protected override void EndAdEffect()
        {
            base.EndAdEffect();
            AdEffectParams.isInSummonCountAdEnhance = false;
            TSingleton<OurCampMgr>.S.UpdateSummonPower();
        }

        public override void OnTick(int count)
        {
            base.OnTick(count);
        }
    }
}
