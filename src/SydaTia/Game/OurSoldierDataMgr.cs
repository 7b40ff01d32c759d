/*
 * Holds a data wrapper for each of our soldiers listed in GameDataMgr's soldier data. It also
 * keeps an ordered equipped list of at most three, and that list decides which types get
 * generated. Init builds the full list first, because loading the equipped soldiers reads it, and
 * then refreshes the GiantMan entry. Equipping goes through EquipSoldier, which writes lock states
 * back through the wrappers and keeps the summed generate weight in step for GetGenerateType's
 * draw.
 */
using System;
using System.Collections.Generic;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class OurSoldierDataMgr : TSingleton<OurSoldierDataMgr>, IMgr, IResetHandler
    {
        /// <summary>
        /// 士兵数据包装类
        /// </summary>
        private List<OurSoldierDataWrapper> m_OurAllSoldierDataList = new List<OurSoldierDataWrapper>();
        /// <summary>
        /// 士兵数据包装类
        /// </summary>
        private List<OurSoldierDataWrapper> m_UsingSoliderDataList = new List<OurSoldierDataWrapper>();

        /// <summary>
        /// Sum of the equipped soldiers' generate counts; -1 until RefreshTotalGenerateAmount first
        /// runs.
        /// </summary>
        private int m_TotalGenerateAmount = -1;
        /// <summary>
        /// Equip limit: equipping a fourth soldier evicts the oldest.
        /// </summary>
        private int m_MaxEquipCount = 3;

        #region IMgr
        public void Init()
        {
            InitSoldierDataList();
            InitLoadUsingSoldier();

            // Re-runs Refresh on the GiantMan entry, so any HP it takes from EnemySoldierDataMgr
            // is recomputed after construction.
            RefreshGiantManData();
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
        /// "Unlocked" means any lock state except Lock, so equipped (Using) soldiers are included.
        /// </summary>
        public List<OurSoldierDataWrapper> GetUnlockedSoldierList()
        {
            // Builds a new list on every call, so callers may change it freely; GetAllSoldierList
            // instead hands out the live list.
            List<OurSoldierDataWrapper> unlockedSoldierList = new List<OurSoldierDataWrapper>();
            for (int i = 0; i < m_OurAllSoldierDataList.Count; i++)
            {
                if (m_OurAllSoldierDataList[i].GetSoldierLockType() != SoldierLockType.Lock)
                {
                    unlockedSoldierList.Add(m_OurAllSoldierDataList[i]);
                }
            }
            return unlockedSoldierList;
        }

        public List<OurSoldierDataWrapper> GetAllSoldierList()
        {
            return m_OurAllSoldierDataList;
        }

        public bool IsSoldierUnlocked(SoldierType soldierType)
        {
            foreach (var soldierData in m_OurAllSoldierDataList)
            {
                if (soldierData.GetSoldierType() == soldierType)
                {
                    // 如果不是未解锁状态，即认为已解锁可装填状态
                    return soldierData.GetSoldierLockType() != SoldierLockType.Lock;
                }
            }

            // A type with no wrapper counts as locked.
            return false;
        }

        public int GetAllSoldierCount()
        {
            return m_OurAllSoldierDataList.Count;
        }

        /// <summary>
        /// Counts with the same filter as GetUnlockedSoldierList, so Using soldiers are counted
        /// too.
        /// </summary>
        public int GetRealUnlockSoldierCount()
        {
            int realUnlock = 0;
            for (int i = 0; i < m_OurAllSoldierDataList.Count; i++)
            {
                if (m_OurAllSoldierDataList[i].GetSoldierLockType() != SoldierLockType.Lock)
                {
                    realUnlock++;
                }
            }
            return realUnlock;
        }

        /// <summary>
        /// 装备士兵
        /// </summary>
        /// <param name="ourSoldierDataWrapper"></param>
        public void EquipSoldier(OurSoldierDataWrapper ourSoldierDataWrapper)
        {
            // 装备新士兵
            EquipNewSoldier(ourSoldierDataWrapper);
        }
     
        /// <summary>
        /// Live list in equip order: index 0 is the next soldier evicted.
        /// </summary>
        public List<OurSoldierDataWrapper> GetUsingSoldierList()
        {
            return m_UsingSoliderDataList;
        }

        #region soldier manager function
        /// <summary>
        /// 添加士兵数据
        /// </summary>
        /// <param name="soldierType"></param>
        public OurSoldierDataWrapper AddSoldierItem(SoldierType soldierType)
        {
            OurSoldierDataWrapper newOurSoldierData = new OurSoldierDataWrapper(soldierType);

            // Returns the newly built wrapper even when Contains finds it already listed.
            if (!m_OurAllSoldierDataList.Contains(newOurSoldierData))
            {
                m_OurAllSoldierDataList.Add(newOurSoldierData);
            }

            return newOurSoldierData;

        }

        public OurSoldierDataWrapper GetOurSoldierDataWrapper(SoldierType soldierType)
        {
            foreach (var soldierData in m_OurAllSoldierDataList)
            {
                if (soldierData.GetSoldierType() == soldierType)
                {
                    return soldierData;
                }
            }
            Debug.Log("not have this soldier");
            return null;
        }

        public SoldierType GetGenerateType()
        {
            if (m_UsingSoliderDataList == null || m_UsingSoliderDataList.Count <= 0)
            { 
                return SoldierType.None;
            }
            //UnityEngine.Random.Range 这个方法第二个参数永远不可能取到
            int                      generateIndex = UnityEngine.Random.Range(0, m_TotalGenerateAmount), curIndex = 0;
            // Weighted draw: with generate counts 2, 3 and 5 the total is 10, so draws 0 to 1 pick
            // the first soldier, 2 to 4 the second and 5 to 9 the third. If every count is zero,
            // Range(0, 0) gives 0 and no running sum exceeds it, so the last equipped type is
            // returned.
            for (int i = 0; i < m_UsingSoliderDataList.Count; i++)
            {
                curIndex += m_UsingSoliderDataList[i].GetGenerateCount();
                if (generateIndex < curIndex)
                {
                    return m_UsingSoliderDataList[i].GetSoldierType();
                }
            }
            return m_UsingSoliderDataList[m_UsingSoliderDataList.Count-1].GetSoldierType();
        }

        private void RefreshTotalGenerateAmount()
        {
            m_TotalGenerateAmount = 0;
            foreach (var soldierData in m_UsingSoliderDataList)
            {
                m_TotalGenerateAmount += soldierData.GetGenerateCount();
            }
        }
        #endregion

        #region inner function
        /// <summary>
        /// 刷新士兵数据
        /// </summary>
        private void InitSoldierDataList()
        {
            // Only types present in the saved soldier data get wrappers.
            List<SoldierData.SoldierItemData> all = TSingleton<GameDataMgr>.S.GetSoldierData().GetAllSoldierList();
            foreach (var soldierData in all)
            {
                AddSoldierItem(soldierData.GetSoldierType());
            }
        }

        /// <summary>
        /// Soldiers in the Lock state cannot be equipped.
        /// </summary>
        private void EquipNewSoldier(OurSoldierDataWrapper ourSoldierDataWrapper)
        {
            // 点击的如果是未解锁的士兵，就不能生产
            if (ourSoldierDataWrapper.GetSoldierLockType() == SoldierLockType.Lock)
            {
                Log.e("不可以装备未解锁士兵");
                return;
            }
            // An equipped soldier is not added again.
            if (m_UsingSoliderDataList.Contains(ourSoldierDataWrapper))
            {
                return;
            }

            // Below the limit the soldier is appended. At the limit, the oldest equipped soldier
            // is first set back to Unlock and dropped. Equipping D onto [A, B, C] leaves [B, C, D]
            // with A unlocked.
            if (m_UsingSoliderDataList.Count < m_MaxEquipCount)
            {
                m_UsingSoliderDataList.Add(ourSoldierDataWrapper);
            }
            else
            {
                if (m_UsingSoliderDataList.Count>0)
                {
                    m_UsingSoliderDataList[0].SetSoldierLockType(SoldierLockType.Unlock);
                    m_UsingSoliderDataList.RemoveAt(0);
                }
                m_UsingSoliderDataList.Add(ourSoldierDataWrapper);
            }

            // The generate total is recomputed after every change, so GetGenerateType's draw range
            // matches the list.
            ourSoldierDataWrapper.SetSoldierLockType(SoldierLockType.Using);
            RefreshTotalGenerateAmount();
        }

        private void InitLoadUsingSoldier()
        {
            if (m_UsingSoliderDataList==null)
            {
                m_UsingSoliderDataList = new List<OurSoldierDataWrapper>();
            }
            int listCount = m_OurAllSoldierDataList.Count;
            bool hasInit = false;
            // Example with Using soldiers A, B, C, D and E in list order: D pushes the count to
            // four, so D and then E are reset and removed, leaving [A, B, C].
            for (int i = 0; i < listCount;++i)
            {
                if (m_OurAllSoldierDataList[i].GetSoldierLockType() == SoldierLockType.Using)
                {
                    m_UsingSoliderDataList.Add(m_OurAllSoldierDataList[i]);
                }
                // Once more than m_MaxEquipCount are collected, this soldier and every later Using
                // one have their saved state set back to Unlock and leave the equipped list.
                if (!hasInit && m_UsingSoliderDataList.Count> m_MaxEquipCount)
                {
                    hasInit = true;
                }
                if (hasInit && m_OurAllSoldierDataList[i].GetSoldierLockType() == SoldierLockType.Using)
                {
                    m_OurAllSoldierDataList[i].SetSoldierLockType(SoldierLockType.Unlock);
                    m_UsingSoliderDataList.Remove(m_OurAllSoldierDataList[i]);
                }
            }
            RefreshTotalGenerateAmount();
        }

        private void RefreshGiantManData()
        {
            foreach (var soldierData in m_OurAllSoldierDataList)
            {
                if (soldierData.GetSoldierType()==SoldierType.GiantMan)
                {
                    soldierData.Refresh();
                }
            }
        }
        #endregion
    }
}
