/*
 * Loads one building prefab for a battlefield slot through Addressables, places and dresses it
 * under that slot, then reports to the caller's callback. A prefab name of the literal string
 * "null" marks an empty slot: nothing is loaded and the callback fires at once with a null object.
 */
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using System;
using Qarth;

namespace SydaTia.Game
{
    public class BattleFieldLoaderItem
    {
        private int m_Level;
        private int m_Period;
        private int m_SlotIndex;
        private string m_ToLoadObjName;
        /// <summary>
        /// Set only when the load completes; Release relies on it for loaded slots.
        /// </summary>
        private AsyncOperationHandle<GameObject> m_LoadHandler;
        private Action<int, int,int, GameObject> m_Callback;

        public int Level { get { return m_Level; } set { m_Level = value; } }
        public int SlotIndex { get { return m_SlotIndex; } set { m_SlotIndex = value; } }
        public int Period { get { return m_Period; } set { m_Period = value; } }

        public BattleFieldLoaderItem(int level, int period,int slotIndex, string objName, Action<int, int,int, GameObject> callback)
        {
            m_Level = level;
            m_Period = period;
            m_SlotIndex = slotIndex;
            m_ToLoadObjName = objName;
            m_Callback = callback;
        }
          
        public void StartLoad()
        {
            if (m_ToLoadObjName != "null")
            {
                Addressables.InstantiateAsync(m_ToLoadObjName).Completed += OnLoadDone;
            }
            else
            {
                if (m_Callback != null)
                    m_Callback(m_Level, m_Period, m_SlotIndex, null);
            }
        }

        public void Release()
		{
            if (m_ToLoadObjName!= "null")
            {
                // Empty slots never opened a handle, so they skip the release.
                Addressables.Release(m_LoadHandler);
            }
        }
        
        private void OnLoadDone(AsyncOperationHandle<GameObject> obj)
        {
            m_LoadHandler = obj;

            // The controller must already be registered with BattleFieldMgr for this level and
            // period.
            BattleFieldController battleFieldController = TSingleton<BattleFieldMgr>.S.GetBattleFieldController(m_Level, m_Period);
            m_LoadHandler.Result.transform.parent = battleFieldController.GetSlot(m_SlotIndex);
            if (m_LoadHandler.Result.name.Contains("Boss"))
            {
                // Prefabs whose name contains Boss sit 3 units back along the slot's local z.
                m_LoadHandler.Result.transform.localPosition = new Vector3(0, 0, -3f);
            }
            else
            {
                m_LoadHandler.Result.transform.localPosition = Vector3.zero;
            }

            if (m_SlotIndex != battleFieldController.GetEnemyDomainSlotIndex())
            {
                m_LoadHandler.Result.GetComponentInChildren<MeshRenderer>().sharedMaterial = Resources.Load(Define.BUILDING_MAT) as Material;
            }
            else
            {
                int period = TSingleton<GameDataMgr>.S.GetStageData().GetCurPeriod();
                // The enemy-domain building of a period already passed gets our camp material; for
                // the current or a later period it keeps its prefab material.
                if (m_Period < period)
                {
                    m_LoadHandler.Result.GetComponentInChildren<MeshRenderer>().sharedMaterial = Resources.Load(Define.OUR_CAMP_MAT) as Material;
                }
            }

            if (m_SlotIndex % 2 != 0)
            {
                // Odd slots face the other way, turned 180 degrees about y; odd slots are also the
                // ones IsEnemyCampInLeft treats as left.
                m_LoadHandler.Result.transform.localEulerAngles = new Vector3(0, 180, 0);
            }

            if (m_Callback != null)
                m_Callback(m_Level, m_Period, m_SlotIndex, m_LoadHandler.Result);

            // The slot index is appended after the callback, so the callback sees the name without
            // it.
            m_LoadHandler.Result.name += m_SlotIndex;
        }
    }
}
