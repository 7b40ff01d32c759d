/*
 * State classes for the soldier machine, each keyed by a SoldierStateId. They reach the controller
 * through the handler's GetCtr. Idle, Move, RushMove and Cheer start a looping animation on Enter.
 * Move and RushMove resend the AI's move position to the nav agent every frame while the AI is
 * playing, and they stop the agent on Exit. Attack calls StartAttack on a 0.5-second timer. Die
 * stops movement and hands the soldier to SoldierMgr for recycling.
 */
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// 高抽象父类状态
    /// </summary>
    public class SoldierStateBase : FSMState<ISoldierStateHandler>
    {
        protected SoldierStateId m_StateId;

        public SoldierStateId StateId
        {
            get { return m_StateId; }
        }

        public SoldierStateBase(SoldierStateId id)
        {
            m_StateId = id;
        }
    }


    public class SoldierAttackState : SoldierStateBase
    {
        private float m_AttackDelay = 0.5f;
        //初始化大于攻击间隔
        private float m_Timer = 0.6f;

        public SoldierAttackState(SoldierStateId id) : base(id)
        {

        }

        public override void Enter(ISoldierStateHandler entity)
        {
            base.Enter(entity);
        }

        public override void Execute(ISoldierStateHandler entity, float dt)
        {
            base.Execute(entity, dt);
            // Enemy soldiers never start attacks here; they take and deal damage only through the
            // mutual exchange in the melee pattern.
            if(entity.GetCtr().GetSoldierCampType() == SoldierCampType.Enemies)
            {
                return;
            }
            // Uses Time.deltaTime directly; SoldierStateCtr also passes Time.deltaTime as dt, so
            // the two are the same.
            m_Timer += Time.deltaTime;
            if (m_Timer >= m_AttackDelay)
            {
                m_Timer = 0f;
                entity.GetCtr().StartAttack();
            }
        }

        public override void Exit(ISoldierStateHandler entity)
        {
            base.Exit(entity);
            // Resetting above the delay means re-entering Attack strikes on the first frame again.
            m_Timer = 0.6f;
        }
    }

    public class SoldierCheerState : SoldierStateBase
    {
        public SoldierCheerState(SoldierStateId id) : base(id)
        {

        }

        public override void Enter(ISoldierStateHandler entity)
        {
            base.Enter(entity);
            entity.GetCtr().GetAnimCtr().PlayAnim("Cheer",true);
        }

        public override void Execute(ISoldierStateHandler entity, float dt)
        {
            base.Execute(entity, dt);
        }

        public override void Exit(ISoldierStateHandler entity)
        {
            base.Exit(entity);
        }
    }

    public class SoldierDieState : SoldierStateBase
    {
        private float m_Timer;
        private float m_RecycleDelay = 0.5f;
        public SoldierDieState(SoldierStateId id) : base(id)
        {

        }
        public override void Enter(ISoldierStateHandler entity)
        {
            base.Enter(entity);
            entity.GetCtr().StopMove();
            // The controller must be a SoldierControllerBase for this cast.
            SoldierMgr.S.RecycleSoldier((SoldierControllerBase)entity.GetCtr());
        }
        public override void Execute(ISoldierStateHandler entity, float dt)
        {
            base.Execute(entity, dt);
            // Logs the view's name on every frame the soldier stays in Die.
            Debug.Log($"------{entity.GetCtr().GetView().transform.name}");
        }


        public override void Exit(ISoldierStateHandler entity)
        {
            base.Exit(entity);
        }


        public override void OnMsg(ISoldierStateHandler entity, int key, params object[] args)
        {
            base.OnMsg(entity, key, args);
        }



    }

    public class SoldierGoToDoorRandomPosMoveState : SoldierStateBase
    {
        public SoldierGoToDoorRandomPosMoveState(SoldierStateId id) : base(id)
        {

        }

        public override void Enter(ISoldierStateHandler entity)
        {
            base.Enter(entity);
        }

        public override void Execute(ISoldierStateHandler entity, float dt)
        {
            base.Execute(entity, dt);
        }

        public override void Exit(ISoldierStateHandler entity)
        {
            base.Exit(entity);
        }
    }

    public class SoldierIdleState : SoldierStateBase
    {
        public SoldierIdleState(SoldierStateId id) : base(id)
        {

        }

        public override void Enter(ISoldierStateHandler entity)
        {
            base.Enter(entity);
            entity.GetCtr().GetAnimCtr().PlayAnim("Idle", true);
            // Stopping the agent here is what halts movement when the AI's Stop forces Idle.
            entity.GetCtr().GetNavAgent().Stop();
        }
        public override void Execute(ISoldierStateHandler entity, float dt)
        {
            base.Execute(entity, dt);
        }

        public override void Exit(ISoldierStateHandler entity)
        {
            base.Exit(entity);
        }
    }

    public class SoldierMoveState : SoldierStateBase
    {
        public SoldierMoveState(SoldierStateId id) : base(id)
        {

        }

        public override void Enter(ISoldierStateHandler entity)
        {
            base.Enter(entity);
            entity.GetCtr().GetAnimCtr().PlayAnim("Move",true);
        }

        public override void Execute(ISoldierStateHandler entity, float dt)
        {

            base.Execute(entity, dt);
            
            //驱动Soldier的行为
            if (entity.GetCtr().GetSoldierAI().IsPlaying())//自动控制
            {
                // Resent every frame so a moving target is followed; a null callback means arrival
                // triggers nothing, and without the automatic flag the agent keeps its last
                // destination.
                entity.GetCtr().GetNavAgent().SetDestination(entity.GetCtr().GetSoldierAI().GetMovePos(), null);
            }
        }

        public override void Exit(ISoldierStateHandler entity)
        {
            base.Exit(entity);
            // Leaving Move for Attack or Idle halts the agent.
            entity.GetCtr().GetNavAgent().Stop();
        }
    }
    
    public class SoldierRushMoveState : SoldierStateBase
    {
        public SoldierRushMoveState(SoldierStateId id) : base(id)
        {

        }

        public override void Enter(ISoldierStateHandler entity)
        {
            base.Enter(entity);
            entity.GetCtr().GetAnimCtr().PlayAnim("RushMove",true);
        }

        public override void Execute(ISoldierStateHandler entity, float dt)
        {

            base.Execute(entity, dt);
            
            //驱动Soldier的行为
            if (entity.GetCtr().GetSoldierAI().IsPlaying())//自动控制
            {
                // Same per-frame steering as Move; the rush speed is set by the AI when it picks
                // this state.
                entity.GetCtr().GetNavAgent().SetDestination(entity.GetCtr().GetSoldierAI().GetMovePos(), null);
            }
        }

        public override void Exit(ISoldierStateHandler entity)
        {
            base.Exit(entity);
            entity.GetCtr().GetNavAgent().Stop();
        }
    }
}
