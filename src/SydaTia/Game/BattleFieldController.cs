/*
 * Ties one battlefield's view to its building model for a given level and period, and answers
 * position queries by passing them to the view, choosing boss variants when the period is the
 * level's last. On construction it builds and initializes the model, then finds the enemy-domain
 * slot and caches that slot's transform, which the attacked effect later scales. Release hands
 * slots 0 to 3 back to the BattleFieldLoader singleton for recycling.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using DG.Tweening;
using Qarth;
namespace SydaTia.Game
{
    public class BattleFieldController : IEntityController
    {
        private BattleFieldView m_View;
        private BattleFieldModel m_Model;
        private int m_Level;
        private int m_Period;
        /// <summary>
        /// Index of the first building flagged as enemy domain, or -1 when none is; computed once
        /// in the constructor.
        /// </summary>
        private int m_EnemyCampSlotIndex;
        Transform m_EnemyCamp;
        Material m_EnemyCampMat;

        public int Level { get { return m_Level; } set { m_Level = value; } }
        public int Period { get { return m_Period; } set { m_Period = value; } }
        public BattleFieldView View { get { return m_View; } set { m_View = value; } }
        public Transform EnemyCamp { get { return m_EnemyCamp; } }

        public BattleFieldController(BattleFieldView view, int level, int period)
        {
            m_Level = level;
            m_Period = period;
            m_View = view;
            // The model must be initialized before the slot lookup below, since that lookup scans
            // the model's building list.
            m_Model = new BattleFieldModel(this);
            m_Model.Init();

            m_EnemyCampSlotIndex = GetEnemyDomainSlotIndex();
            m_EnemyCamp = GetSlot(m_EnemyCampSlotIndex);
        }

        public void Init()
        {
        }


        public void Release()
        {
            // Recycles a fixed four slots, one loader item per slot index for this level and
            // period.
            for (int i = 0; i < 4; i++)
            {
                TSingleton<BattleFieldLoader>.S.RecycleBuilding(m_Level, m_Period, i);
            }
        }

        public void Reset()
        {
        }

        public void Update()
        {
        }

        public List<BattleFieldModel.BuildingData> GetBuildingDataList()
        {
            return m_Model.BuildingDataList;
        }

        public Vector3 GetSlotPos(int slotIndex)
        {
            return m_View.GetSlotPos(slotIndex);
        }

        public Transform GetSlot(int slotIndex)
        {
            return m_View.GetSlot(slotIndex);
        }

        public Vector3 GetEnemyHousePos()
        {
            if (IsFinalPeriod())
                return m_View.GetBossSoldierSpawnPos();
            // Unlike GetEnemySpawnPos, the non-boss case passes which side the enemy camp is on.
            return m_View.GetSoldierSpawnPos(IsEnemyCampInLeft());
        }

        public Vector3 GetOurSoldierSpawnPos()
        {
            return m_View.GetOurSoldierSpawnPos();
        }

        public Vector3 GetEnemyGatherPos()
        {
            if (IsFinalPeriod())
                return m_View.GetBossSoliderGatherPos();
            return m_View.GetSoliderGatherPos();
        }

        public Vector3 GetEnemySpawnPos()
        {
            if (IsFinalPeriod())
                return m_View.GetBossSoldierSpawnPos();
            return m_View.GetSoldierSpawnPos();
        }

        public Vector3 GetRoadBlock1Pos()
        {
            if (IsFinalPeriod())
                return m_View.GetBossRoadBlock1Pos();
            return m_View.GetRoadBlock1Pos();
        }

        public Vector3 GetRoadBlock2Pos()
        {
            if(IsFinalPeriod())
                return m_View.GetBossRoadBlock2Pos();
            return m_View.GetRoadBlock2Pos();
        }


        public bool IsEnemyCampInLeft()
        {
            int slotIndex = -1;
            foreach (BattleFieldModel.BuildingData buildingData in m_Model.BuildingDataList)
            {
                if (buildingData.isEnemyDomain)
                {
                    slotIndex = buildingData.slotIndex;
                    break;
                }
            }

            // An odd slot index means left: slot 3 gives true, slot 2 gives false. With no
            // enemy-domain building the index stays -1, and -1 % 2 is -1 in C#, so the result is
            // true.
            return slotIndex % 2 != 0;
        }

        public Vector3 GetEnemyDomainSlotPos()
        {
            return m_View.GetSlotPos(GetEnemyDomainSlotIndex());
        }

        public Vector3 GetEnemyDomainSlotPosBySoltIndex(int slotIndex)
        {
            return m_View.GetSlotPos(slotIndex);
        }

        public void ShowFirstRoad()
        {
            m_View.ShowFirstRoad();
        }

		public bool IsFinalPeriod()
		{
            return TDStageTable.IsLastPeriodInThisLevel(m_Level, m_Period);
		}

		public void ShowAttackedEffect()
		{
            // Pulses the cached camp transform up to 1.2 scale, down to 0.9, then back to 1, each
            // step 0.1 seconds, 0.3 seconds in all.
            Sequence sequence = DOTween.Sequence();
            sequence.Append(m_EnemyCamp.DOScale(1.2f, 0.1f));
            sequence.Append(m_EnemyCamp.DOScale(0.9f, 0.1f));
            sequence.Append(m_EnemyCamp.DOScale(1f, 0.1f));
            sequence.SetLoops(1);
        }

        public int GetEnemyDomainSlotIndex()
        {
            int slotIndex = -1;
            // Returns the first match in list order; later enemy-domain entries are ignored.
            foreach (BattleFieldModel.BuildingData buildingData in m_Model.BuildingDataList)
            {
                if (buildingData.isEnemyDomain)
                {
                    slotIndex = buildingData.slotIndex;
                    break;
                }
            }

            return slotIndex;
        }
    }
}
