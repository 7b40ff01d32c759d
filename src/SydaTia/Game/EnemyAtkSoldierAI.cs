/*
 * Drives an enemy soldier. Every half second it refreshes its target and rushes at one within the
 * check radius. Otherwise it walks once to a random spot near the enemy gather point and then
 * idles. While the enemy camp is occupied it is forced to Idle every frame. isRuning blocks a
 * second walk order, and isOutDoor is set when the nav agent reports arrival.
 */
using System;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class EnemyAtkSoldierAI : SoldierAIBase
    {
        /// <summary>
        /// 是否已经出去
        /// </summary>
        bool isOutDoor;
        bool isRuning;
        public EnemyAtkSoldierAI()
        {
            // Starting the timer above the interval makes the first Update run a target check at
            // once.
            m_CheckTimer = 1.0f;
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
                m_SoldierController.GetSoldierStateCtr().SetStateById(SoldierStateId.Idle);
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
                    GoToDoorRandomPos();
                    return;
                }
                RefreshSoldierState();
            }
        }

        protected override void RefreshSoldierState()
        {
            // minDis is a squared distance from the strategy, so checkRadiu 3 admits targets up to
            // 9 squared units away. Clearing both flags here means that once the target leaves
            // range, the soldier walks out to the gather point again.
            if (minDis <= checkRadiu*checkRadiu)
            {
                #region 状态机实现

                isOutDoor = false;
                isRuning = false;

                m_SoldierController.GetView().transform.LookAtXZ(m_TargetAttackObj.GetPosition());
                // 导航速度调整
                m_SoldierController.GetNavAgent().SetMoveSpeed(m_SoldierController.GetModel().GetRushSpeed());
                // 切换状态

                m_SoldierController.GetSoldierStateCtr().SetStateById(SoldierStateId.RushMove);
                #endregion
            }
            else
            {
                GoToDoorRandomPos();
            }
        }


        private void GoToDoorRandomPos()
        {
            if (!isOutDoor)
            {
                // While a walk is in progress no new order is issued, so the soldier keeps its
                // current state until the arrival callback fires.
                if (!isRuning)
                {
                    isRuning = true;
                    m_SoldierController.GetSoldierStateCtr().SetStateById(SoldierStateId.OutDoorRandomPos);
                    m_MovePos = TSingleton<BattleFieldMgr>.S.EnemyGatherPos + new Vector3(
                    UnityEngine.Random.Range(-0.5f, 0.5f), 0, UnityEngine.Random.Range(-0.5f, 1.0f));
                    m_SoldierController.GetNavAgent().SetMoveSpeed(m_SoldierController.GetModel().GetMoveSpeed());
                    m_SoldierController.GetNavAgent().SetDestination(m_MovePos, () =>
                    {
                        isOutDoor = true;

                    });
                    m_SoldierController.GetAnimCtr().PlayAnim("Move", true);
                }
            }
            else
            {
                m_SoldierController.GetSoldierStateCtr().SetStateById(SoldierStateId.Idle);
            }
        }

        /// <summary>
        /// Marks the soldier as already out, so with no near target it goes straight to Idle
        /// without walking to the gather point.
        /// </summary>
        public void SetSoldierStateValue()
        {
            isOutDoor = true;
            isRuning = true;
        }
    }
}
