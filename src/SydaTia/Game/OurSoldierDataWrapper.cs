/*
 * Derives the stats of one of our soldier types from its saved item data and the upgrade table. It
 * also exposes level, star, lock state and display data from that item and the soldier list table.
 * Refresh runs at construction and after each level-up. Lock-state and level changes are written
 * through GameDataMgr's soldier data rather than kept here.
 */
using UnityEngine;
using Qarth;


namespace SydaTia.Game
{
    public class OurSoldierDataWrapper : SoldierDataWrapperBase
    {
        protected SoldierData.SoldierItemData m_SoldierItemData;

        public OurSoldierDataWrapper(SoldierType type) : base(type)
        {
            m_SoldierItemData = TSingleton<GameDataMgr>.S.GetSoldierData().GetSoldierData(type);
            Refresh();
        }

        public override void Refresh()
        {
            base.Refresh();
            int curStarLevel = m_SoldierItemData.GetStarLevel();
            int curLevel = m_SoldierItemData.GetLevel();

            // Upgrade rows are keyed by type and star: type 3 at star 2 reads row 302.
            TDSoldierUpgrade data = TDSoldierUpgradeTable.GetData((int)m_SoldierType * 100 + curStarLevel);
            if (data != null)
            {
                // HP grows linearly from the row's start level: startHP 100, growHP 20, startLevel
                // 1 and level 4 give 160. Upgrade cost grows geometrically: a start cost of 50
                // with growth 1.2 gives 50 * 1.2^3 = 86.4 at level 4.
                m_SoldierProperty.hp = data.startHP + (curLevel - data.startLevel) * data.growHP;
                m_SoldierProperty.upgradeCost = data.upgradeStartCost * Mathf.Pow(data.upgradeGrowCost, curLevel - data.startLevel);
                m_SoldierProperty.atkRange = Define.ATTACK_RANGE;
                m_SoldierProperty.moveSpeed = 1.0f;
                m_SoldierProperty.killReward = 0;

                m_SoldierProperty.rushSpeed = m_SoldierProperty.moveSpeed * 1.5f;
            }
            else
            {
                // Without an upgrade row, only the giant man gets stats, with HP tied to enemy HP.
                // Any other type keeps its previous values and logs an error.
                if (m_SoldierType == SoldierType.GiantMan)
                {
                    double giantManHP = GetGaintManHP();
                    m_SoldierProperty.hp = giantManHP;
                    m_SoldierProperty.upgradeCost = 0;
                    m_SoldierProperty.atkRange = Define.ATTACK_RANGE;
                    m_SoldierProperty.moveSpeed = 1.0f;
                    m_SoldierProperty.killReward = 0;
                    m_SoldierProperty.rushSpeed = m_SoldierProperty.moveSpeed * 1.5f;

                }
                else
                {
                    Log.e("Get soldierUpgrade return null");
                }
            }
        }

        /// <summary>
        /// 巨人血量等于敌方接触的血量的二十倍
        /// </summary>
        /// <returns></returns>
        public double GetGaintManHP()
        {
           // With the enemy manager's fallback of 5 HP, this gives 100.
           return TSingleton<EnemySoldierDataMgr>.S.GetEnemyHp()*20;
        }

        public int GetLevel()
        {
            return m_SoldierItemData.GetLevel();
        }

        public int GetMaxLevel()
        {
            return m_SoldierItemData.GetMaxLevel();
        }
        
        public int GetStarLevel()
        {
            return m_SoldierItemData.GetStarLevel();
        }

        public string GetSoldierName()
        {
            TDSoldierList dataAtCurrentIndex = TDSoldierListTable.GetData((int)m_SoldierType);
            // Returns an empty string when the type has no soldier list row.
            string soldierName = string.Empty;

            if (dataAtCurrentIndex != null)
            {
                soldierName = TDLanguageTable.Get(dataAtCurrentIndex.soldierName);
            }

            return soldierName;
            
        }

        public string GetUnlockBuildingName()
        {
            TDSoldierList dataAtCurrentIndex = TDSoldierListTable.GetData((int)m_SoldierType);
            string buildingName = string.Empty;
            if (dataAtCurrentIndex != null)
            {
                // The soldier's unlockRequirement is used as a stage table key, and that stage's
                // building name is localized.
                buildingName = TDLanguageTable.Get(TDStageTable.GetData(dataAtCurrentIndex.unlockRequirement).occupyBuildingName);
            }
            return buildingName;
        } 

        public string GetIconName()
        {
            TDSoldierList dataAtCurrentIndex = TDSoldierListTable.GetData((int)m_SoldierType);
            string iconName = string.Empty;

            if (dataAtCurrentIndex != null)
            {
                iconName = dataAtCurrentIndex.soldierPicRes;
            }

            return iconName;

        }

        public SoldierLockType GetSoldierLockType()
        {
            return m_SoldierItemData.GetSoldierLockType();
        }

        public bool IsMaxLevel()
        {
            return m_SoldierItemData.GetLevel() >= m_SoldierItemData.GetMaxLevel();
        }

        /// <summary>
        /// 直接设置装填装填
        /// </summary>
        /// <param name="soldierLockType"></param>
        public void SetSoldierLockType(SoldierLockType soldierLockType)
        {
            TSingleton<GameDataMgr>.S.GetSoldierData().SetSoliderLockSate(m_SoldierItemData, soldierLockType);
        }

        public void AddLevel(int Level = 1)
        {
            TSingleton<GameDataMgr>.S.GetSoldierData().OnSoldierLevelUp(m_SoldierItemData, Level);
            // Refresh follows the level-up, so HP and upgrade cost reflect the new level before
            // the analytics event reports type and level, for example "3;5".
            Refresh();

            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("SoldierUpgrade", $"{(int)m_SoldierItemData.type};{m_SoldierItemData.GetLevel()}");
        }

        public int GetGenerateCount()
        {
            // This weight is what OurSoldierDataMgr sums and draws from when picking a type to
            // generate.
            return TDSoldierUpgradeTable.GetGenerateAmount(m_SoldierType, GetStarLevel());
        }
    }
}
