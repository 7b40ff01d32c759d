/*
 * Caps the giant man's HP changes and displayed HP at 20 percent of its data HP, a cap fixed at
 * construction.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class GiantManSoldierModel: SoldierModel
    {
        protected double m_MaxReduceHP;
        private float m_Proportion = 0.2f;
        public GiantManSoldierModel(ISoldierDataWrapper wrapper): base(wrapper)
        {
            m_MaxReduceHP = m_Data.GetHP() * m_Proportion;
        }

        /// <summary>
        /// 处理血量
        /// </summary>
        /// <param name="delta"></param>
        public override void RefreshHp(double delta)
        {
            // With 1000 HP the cap is 200: a delta of 350 is cut to 200, while smaller or negative
            // deltas pass unchanged.
            if (delta> m_MaxReduceHP)
            {
                delta = m_MaxReduceHP;
            }
            base.RefreshHp(delta);
        }

        /// <summary>
        /// 显示血条长短
        /// </summary>
        /// <returns></returns>
        public override double GetCurrentHP()
        {
            if (m_CurrentHP> m_MaxReduceHP)
            {
                
                return m_MaxReduceHP;
            }
            return m_CurrentHP;
        }
    }
}
