/*
 * One-shot coin reward that credits the passed amount and plays money feedback.
 */
using Qarth;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class InstantCoinAdHandler : InstantlyAdEffectHandler
    {
        public InstantCoinAdHandler(AdType adType) : base(adType)
        {
        }

        public override void Handle(object[] args)
        {
            base.Handle(args);
            // args[0] must be a boxed double; another boxed numeric type fails this cast.
            double addNum = (double)args[0];

            TMonoSingleton<EffectControl>.S.PlayMoneyFloatEffect(20);
            TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddCoinNum(addNum);
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundType.Sound_GetMoney.ToString());
        }
    }
}
