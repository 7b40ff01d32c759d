/*
 * Exposes the scene anchors of one battlefield section, set in the inspector. These are the
 * building slots, the first road object, and the spawn, gather and road-block points for normal
 * and boss stages.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SydaTia.Game
{
    public class BattleFieldView : MonoBehaviour, IEntityView
    {
        [SerializeField] private List<Transform> m_SlotList = new List<Transform>();
        [SerializeField] private GameObject m_FirstRoad;

        [SerializeField] private Transform m_LeftSoldierSpawnPos;
        [SerializeField] private Transform m_RightSoldierSpawnPos;
        [SerializeField] private Transform m_BossSoldierSpawnPos;

        [SerializeField] private Transform m_SoldierGatherPos;
        [SerializeField] private Transform m_BossSoldierGatherPos;
        [SerializeField] private Transform roadBlock1Pos;
        [SerializeField] private Transform roadBlock2Pos;
        [SerializeField] private Transform bossRoadBlock1Pos;
        [SerializeField] private Transform bossRoadBlock2Pos;

        public void Init()
        {

        }

        /// <summary>
        /// Returns the position relative to the slot's parent, unlike the getters below, which
        /// return world positions.
        /// </summary>
        public Vector3 GetSlotPos(int slotIndex)
        {
            return m_SlotList[slotIndex].localPosition;
        }

        public Transform GetSlot(int slotIndex)
        {
            return m_SlotList[slotIndex];
        }

        /// <summary>
        /// The object is optional; a missing one is ignored.
        /// </summary>
        public void ShowFirstRoad()
        {
            if (m_FirstRoad != null)
            {
                m_FirstRoad.SetActive(true);
            }
        }
        
        /// <summary>
        /// Midpoint of the left and right spawn points, pushed 1 unit along z. Left at (-2,0,10)
        /// and right at (2,0,10) give (0,0,11).
        /// </summary>
        public Vector3 GetOurSoldierSpawnPos()
        {
            return (m_LeftSoldierSpawnPos.position + m_RightSoldierSpawnPos.position) *0.5f + new Vector3(0f, 0f, 1f);
        }

        /// <summary>
        /// Picks one side's world spawn point, with no offset.
        /// </summary>
        public Vector3 GetSoldierSpawnPos(bool left)
        {
            if (left)
                return m_LeftSoldierSpawnPos.position;

            return m_RightSoldierSpawnPos.position;
        }

        public Vector3 GetSoliderGatherPos()
        {
            return m_SoldierGatherPos.position;
        }

        public Vector3 GetBossSoldierSpawnPos()
        {
            return m_BossSoldierSpawnPos.position;
        }

        /// <summary>
        /// The same midpoint without the z offset. The example above gives (0,0,10).
        /// </summary>
        public Vector3 GetSoldierSpawnPos()
        {
            return (m_LeftSoldierSpawnPos.position + m_RightSoldierSpawnPos.position ) *0.5f ;
        }

        public Vector3 GetBossSoliderGatherPos()
        {
            return m_BossSoldierGatherPos.position;
        }

        public Vector3 GetRoadBlock1Pos()
        {
            return roadBlock1Pos.position;
        }

        public Vector3 GetRoadBlock2Pos()
        {
            return roadBlock2Pos.position;
        }
        public Vector3 GetBossRoadBlock1Pos()
        {
            return bossRoadBlock1Pos.position;
        }

        public Vector3 GetBossRoadBlock2Pos()
        {
            return bossRoadBlock2Pos.position;
        }
    }
}
