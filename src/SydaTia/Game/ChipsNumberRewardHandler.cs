/*
 * Splits a reward value made of two integers joined by an underscore into a cat id and a chip
 * count during Init, while claiming runs only the base handling.
 */
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    public class ChipsNumberRewardHandler : RewardHandlerBase<string>
    {
        private int m_CatId = -1;
        private int m_ChipCount = -1;

        public override void Init(string targetValue)
        {
            base.Init(targetValue);
            var array = targetValue.Split('_');
            // Any other number of parts, such as "7" or "7_3_1", logs an error and leaves both
            // fields at -1, and a part that is not a number makes int.Parse throw.
            if (array.Length == 2)
            {
                m_CatId = int.Parse(array[0]);
                m_ChipCount = int.Parse(array[1]);
            }
            else
            {
                Log.e("ChipsNumberRewardHandler target value pattern wrong:" + targetValue);
            }
        }

        public override void OnRewardClaimed()
        {
            base.OnRewardClaimed();
        }
    }
}
