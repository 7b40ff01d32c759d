/*
 * Timed ad boost whose start and end set and clear the shared spawn-speed flag; the timing itself
 * comes from the base class.
 */
namespace SydaTia.Game
{
    public class DoubleSummonAdHandler : PersistentlyAdEffectHandler
    {
        public DoubleSummonAdHandler(AdType adType) : base(adType)
        {
            // Inherited per-add time: 30 * 60 = 1800.
            m_PerAddTime = 30 * 60;
        }

        protected override void StartAdEffect()
        {
            base.StartAdEffect();
            AdEffectParams.isInSpawnSpeedAdEnhance = true;
        }

        protected override void EndAdEffect()
        {
            base.EndAdEffect();
            AdEffectParams.isInSpawnSpeedAdEnhance = false;
        }

        public override void OnTick(int count)
        {
            base.OnTick(count);
        }
    }
}
