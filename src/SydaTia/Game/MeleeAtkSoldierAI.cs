/*
 * Melee soldier AI that re-checks its target every half second. With a target it hands off to
 * RefreshSoldierState; without one it switches to Move.
 */
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class MeleeAtkSoldierAI : SoldierAIBase
    {
        public MeleeAtkSoldierAI()
        {
            m_CheckInterval = 0.5f;
        }

        public override void Update()
        {
            if (!m_Auto) return;

            if (m_FindTargetStrategy == null) return;

            m_CheckTimer += Time.deltaTime;
            if (m_CheckTimer >= m_CheckInterval)
            {
                m_CheckTimer = 0;

                RefreshAttackTarget();
                if (m_TargetAttackObj == null)
                {
                    //其他情况，如巨人
                    if (m_SoldierController.GetSoldierCampType() == SoldierCampType.Enemies)
                    {
                        m_MovePos = TSingleton<EnemyCampMgr>.S.SoldierHousePos;
                    }
                    //在外面区域随机移动
                    m_SoldierController.GetSoldierStateCtr().SetStateById(SoldierStateId.Move);

                    return;
                }
                RefreshSoldierState();
            }
        }
    }
}
