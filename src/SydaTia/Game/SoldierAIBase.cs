/*
 * Holds the per-soldier AI state that concrete AI subclasses build on. Init supplies the
 * controller and target-finding strategy, Start and Stop toggle the automatic flag, and the move
 * states steer toward m_MovePos. RefreshAttackTarget asks the strategy for a target, copies its
 * position into m_MovePos and receives a distance in minDis. RefreshSoldierState then compares
 * that distance against the squared search and attack radii to pick Attack, RushMove or Move.
 * Update is empty here, so subclasses decide when to run the two refresh steps, and
 * RefreshSoldierState expects a target to be set.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class SoldierAIBase : ISoldierAI
    {
        protected ISoldierController m_SoldierController;
        protected IFindTargetStrategy m_FindTargetStrategy;
        protected bool m_Auto;
        protected IAttackableObj m_TargetAttackObj;
        protected Vector3 m_MovePos;
        /// <summary>
        /// Search radius; it is squared before the comparison, so 5 becomes 25.
        /// </summary>
        protected float checkRadiu = 5.0f;
        /// <summary>
        /// Filled by the strategy's out parameter and compared against squared radii, so it is
        /// treated as a squared distance.
        /// </summary>
        protected float minDis = 100;
        
        //检查时间
        protected float m_CheckTimer;
        protected float m_CheckInterval;

        
        public Vector3 GetMovePos()
        {
            return m_MovePos;
        }
        public IAttackableObj GetTargetAttackableObj()
        {
            return m_TargetAttackObj;
        }

        public void Init(ISoldierController controller, IFindTargetStrategy findTargetStrategy)
        {
            m_SoldierController = controller;
            m_FindTargetStrategy = findTargetStrategy;
        }

        public bool IsPlaying()
        {
            return m_Auto;
        }
        

        public void Start()
        {
            m_Auto = true;
        }

        /// <summary>
        /// Forcing Idle matters because Idle's Enter stops the nav agent, which halts any path
        /// still in progress.
        /// </summary>
        public void Stop()
        {
            m_Auto = false;
            m_SoldierController.GetSoldierStateCtr().SetStateById(SoldierStateId.Idle);
        }

        public virtual void Update()
        {
           
        }

        protected void RefreshAttackTarget()
        {
            // With a null strategy, as the road-block factory supplies, the target and minDis keep
            // their previous values.
            if(m_FindTargetStrategy==null)
            {
                return;
            }
            //查找目标
            m_TargetAttackObj = m_FindTargetStrategy.FindTarget(m_SoldierController.GetView().transform.position,m_SoldierController.OppositionCampType(),checkRadiu, m_SoldierController.GetModel().Data.GetAtkRange(),out minDis);
            
            // With no target found, m_MovePos keeps its last value.
            if(m_TargetAttackObj==null)
            {
                return;
            }
            
            m_MovePos = m_TargetAttackObj.GetPosition();
            
        }

        protected virtual void RefreshSoldierState()
        {
            //计算攻击范围
            float attackRadiu = m_SoldierController.GetModel().Data.GetAtkRange() 
                                + m_TargetAttackObj.GetBodySize();//模型是yuan点在脚底
            
            //依据查找目标修改我方更改状态
            if (minDis <= checkRadiu*checkRadiu)
            {
                // Example: attack range 1.5 plus body size 0.5 gives 2, so minDis up to 4 attacks,
                // above 4 up to 25 rushes toward the target, and above 25 walks to the soldier
                // house.
                if (minDis <= attackRadiu*attackRadiu)
                {// 进入攻击范围
                    // The soldier turns to face the target on the ground plane before the Attack
                    // state starts firing.
                    m_SoldierController.GetView().transform.LookAtXZ(
                        m_TargetAttackObj.GetPosition());
                    m_SoldierController.GetSoldierStateCtr().SetStateById(SoldierStateId.Attack);
                }
                else
                {// 在搜索范围内 靠近目标
                     m_SoldierController.GetSoldierStateCtr().SetStateById(SoldierStateId.RushMove);
                    m_SoldierController.GetNavAgent().SetMoveSpeed(m_SoldierController.GetModel().GetRushSpeed());
                }
            }
            else
            {// 在搜索范围外 靠近士兵据点
              // The Move state feeds this position to the nav agent every frame.
              m_MovePos = EnemyCampMgr.S.SoldierHousePos;
              m_SoldierController.GetSoldierStateCtr().SetStateById(SoldierStateId.Move);
              m_SoldierController.GetNavAgent().SetMoveSpeed(m_SoldierController.GetModel().GetMoveSpeed());
 
            }

        }
        
    }
}
