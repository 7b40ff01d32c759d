/*
 * Timed double-income ad boost: the base class drives start, tick and end, and this class mirrors
 * start and end in a shared static flag.
 */
namespace SydaTia.Game
{
    public class DoubleIncomeAdHandler : PersistentlyAdEffectHandler
    {
        public DoubleIncomeAdHandler(AdType adType) : base(adType)
        {
            // Inherited per-add time: 30 * 60 = 1800.
            m_PerAddTime = 30 * 60;
        }

        protected override void StartAdEffect()
        {
            base.StartAdEffect();
            AdEffectParams.isInDoubleIncomeAdEnhance = true;
        }

        protected override void EndAdEffect()
        {
            base.EndAdEffect();
            AdEffectParams.isInDoubleIncomeAdEnhance = false;
        }

        public override void OnTick(int count)
        {
            base.OnTick(count);
        }
    }
}
