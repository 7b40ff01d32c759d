/*
 * Base stat holder for one soldier type. Subclasses fill m_SoldierProperty in Refresh, which does
 * nothing here, and the getters read it back. Weapon type comes from the soldier list table
 * instead, and body size is one constant for every type.
 */
using Qarth;
namespace SydaTia.Game
{
    public class SoldierDataWrapperBase : ISoldierDataWrapper
    {
        protected SoldierType m_SoldierType;
        protected SoldierProperty m_SoldierProperty;

        public SoldierDataWrapperBase(SoldierType type)
        {
            m_SoldierType = type;
        }

        public SoldierType GetSoldierType()
        {
            return m_SoldierType;
        }

        public float GetAtkRange()
        {
            return m_SoldierProperty.atkRange;
        }

        /// <summary>
        /// Giant man HP is not read from the stored property. It is a multiple of the enemy HP
        /// (GetGaintManHP), so it follows the current enemy strength.
        /// </summary>
        public double GetHP()
        {
            if(m_SoldierType == SoldierType.GiantMan)
            {
                // This path relies on a GiantMan wrapper being an OurSoldierDataWrapper.
                OurSoldierDataWrapper gaintManDataWrapper = this as OurSoldierDataWrapper;
                return gaintManDataWrapper.GetGaintManHP();
            }
            return m_SoldierProperty.hp;
        }

        public virtual double GetUpgradeCost()
        {
            return m_SoldierProperty.upgradeCost;
        }

        public float GetMoveSpeed()
        {
            return m_SoldierProperty.moveSpeed;
        }

        public float GetRushSpeed()
        {
            return m_SoldierProperty.rushSpeed;
        }

        public float GetBodySize()
        {
            return 0.26f;
        }

        public WeaponType GetWeaponType()
        {
            // Returns None when the type has no soldier list row or its weapon name is empty;
            // otherwise the name is parsed to WeaponType.
            TDSoldierList data = TDSoldierListTable.GetData(((int)m_SoldierType));
            if (data != null)
            {
                string weaponName = data.weaponName;
                if (!string.IsNullOrEmpty(weaponName))
                {
                    return StringHelper.ParseStringToEnum<WeaponType>(weaponName);
                }
            }

            return WeaponType.None;
        }

        public double GetKillReward()
        {
            return m_SoldierProperty.killReward;
        }

        public virtual void Refresh()
        {

        }
    }
}
