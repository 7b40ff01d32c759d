/*
 * Our attacking soldier's AI: every half second it refreshes its target, and without one it heads
 * for the enemy soldier house at normal move speed. While the enemy camp is occupied it does
 * nothing and leaves its state as it was.
 */
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class OurAtkSoldierAI : SoldierAIBase
    {
        public OurAtkSoldierAI()
        {
            // A zero timer delays the first target check by one interval, 0.5 seconds.
            m_CheckTimer = 0f;
            m_CheckInterval = 0.5f;
            checkRadiu = 3.0f;
        }

        public override void Update()
        {
            if (!m_Auto) return;

            if (m_FindTargetStrategy == null) return;

            #region 营地占领，不进攻
            if (TSingleton<EnemyCampMgr>.S.IsCampOccupied)
            {
                return;
            }
            #endregion
            m_CheckTimer += Time.deltaTime;
            if (m_CheckTimer >= m_CheckInterval)
            {
                m_CheckTimer = 0;

                RefreshAttackTarget();
                if (m_TargetAttackObj == null)
                {
                    //其他情况，如巨人
                    m_MovePos = TSingleton<EnemyCampMgr>.S.SoldierHousePos;

                    //在外面区域随机移动
                    m_SoldierController.GetSoldierStateCtr().SetStateById(SoldierStateId.Move);
                    // Sets normal move speed so that a speed set earlier, such as a rush speed,
                    // does not carry into Move.
                    m_SoldierController.GetNavAgent().SetMoveSpeed(m_SoldierController.GetModel().GetMoveSpeed());
                    return;
                    
                }
                RefreshSoldierState();
            }
        }
    }
}
