namespace SydaTia.Game
{
    /// <summary>
    /// One soldier's running state: current HP, starting from the HP of its data wrapper.
    /// </summary>
    public class SoldierModel
    {
        protected ISoldierDataWrapper m_Data;
        protected double m_CurrentHP;

        public ISoldierDataWrapper Data { get { return m_Data; } }

        public SoldierModel(ISoldierDataWrapper wrapper)
        {
            m_Data = wrapper;
            m_CurrentHP = wrapper.GetHP();
        }

        /// <summary>
        /// Takes delta (the damage) off the current HP, down to 0.
        /// </summary>
        public virtual void RefreshHp(double delta)
        {
            m_CurrentHP -= delta;
            if (m_CurrentHP < 0)
            {
                m_CurrentHP = 0;
            }
        }

        /// <summary>
        /// Sets the current HP, e.g. from a saved value.
        /// </summary>
        public void ModifyHP(double hp)
        {
            m_CurrentHP = hp;
        }

        public virtual double GetCurrentHP()
        {
            return m_CurrentHP;
        }

        /// <summary>
        /// Share of the full HP left, 0 to 1.
        /// </summary>
        public double GetHPProgress()
        {
            return m_CurrentHP / m_Data.GetHP();
        }

        public float GetMoveSpeed()
        {
            return m_Data.GetMoveSpeed();
        }

        public float GetRushSpeed()
        {
            return m_Data.GetRushSpeed();
        }
    }
}
