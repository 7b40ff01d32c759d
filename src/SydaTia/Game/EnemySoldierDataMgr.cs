/*
 * Keeps one EnemySoldierDataWrapper per soldier type for the enemy camp. The list is built at Init
 * and refreshed on level changes, so stage-dependent stats follow the current stage. Each wrapper
 * reads stage data from GameDataMgr as it is built, so that data must be ready before Init.
 */
using System;
using System.Collections.Generic;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class EnemySoldierDataMgr : TSingleton<EnemySoldierDataMgr>, IMgr, IResetHandler
    {
        /// <summary>
        /// 士兵数据包装类
        /// </summary>
        private List<EnemySoldierDataWrapper> m_EnemySoldierDataList = new List<EnemySoldierDataWrapper>();

        #region IMgr
        public void Init()
        {
            InitSoldierDataList();
        }

        public void Update()
        {

        }
        #endregion

        #region IResetHandler
        public void OnReset()
        {
        }
        #endregion

        /// <summary>
        /// Returns the live list, not a copy, and every type in it counts as unlocked.
        /// </summary>
        public List<EnemySoldierDataWrapper> GetUnlockedSoldierList()
        {
            return m_EnemySoldierDataList;
        }

        public int GetUnlockedSoldierCount()
        {
            return m_EnemySoldierDataList.Count;
        }

        public void OnLevelChanged()
        {
            foreach (var soldierData in m_EnemySoldierDataList)
            {
                soldierData.Refresh();
            }
        }
       
        /// <summary>
        /// 随便获取任一士兵血量
        /// </summary>
        /// <returns></returns>
        public double GetEnemyHp()
        {
            // Reads only the entry for the first type added, and falls back to 5 when the list is
            // empty. OurSoldierDataWrapper derives giant man HP from this value.
            if (m_EnemySoldierDataList != null && m_EnemySoldierDataList.Count>0)
            {
                return m_EnemySoldierDataList[0].GetHP();
            }

            return 5;
        }


        #region soldier manager function
        /// <summary>
        /// 添加士兵数据
        /// </summary>
        /// <param name="soldierType"></param>
        public EnemySoldierDataWrapper AddSoldierItem(SoldierType soldierType)
        {
            EnemySoldierDataWrapper newEnemySoldierData = new EnemySoldierDataWrapper(soldierType);

            if (newEnemySoldierData != null && !m_EnemySoldierDataList.Contains(newEnemySoldierData))
            {
                m_EnemySoldierDataList.Add(newEnemySoldierData);
                return newEnemySoldierData;
            }

            return null;
        }

        public EnemySoldierDataWrapper GetEnemySoldierDataWrapper(SoldierType soldier)
        {
            for (int i = 0; i < m_EnemySoldierDataList.Count; i++)
            {
                if (m_EnemySoldierDataList[i].GetSoldierType() == soldier)
                {
                    return m_EnemySoldierDataList[i];

                }
            }
            return null;
        }
        #endregion

        #region inner function
        /// <summary>
        /// 刷新士兵数据
        /// </summary>
        private void InitSoldierDataList()
        {
            // Casts each integer from 1 up to the number of enum names to SoldierType; with five
            // names, values 1 to 5 are added.
            for (int i = 1; i <= System.Enum.GetNames(typeof(SoldierType)).Length; i++)
            {
                SoldierType soldierType = (SoldierType)(i);
                AddSoldierItem(soldierType);
            }
        }
        #endregion
    }
}
