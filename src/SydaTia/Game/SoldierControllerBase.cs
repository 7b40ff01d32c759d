/*
 * Ties one soldier's view, model, state controller, nav agent, animation controller, AI and attack
 * pattern together. The constructor builds the model from the camp's data manager and equips the
 * weapon. It then creates the state controller and stores the parts the factory injected. Each
 * frame, Update ticks the state controller, then the AI, then the nav agent. Damage arrives
 * through OnAttacked, which lowers HP and records boss or road-block HP in game data. On reaching
 * zero it runs SoldierDie, which spawns the death effect, pays coins for enemies and switches to
 * the Die state.
 */
using System;
using System.Text;
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    public class SoldierControllerBase : ISoldierController
    {
        protected SoldierViewBase m_View;
        protected SoldierModel m_Model;
        protected SoldierType m_SoldierType;
        protected SoldierCampType m_SoldierCampType;
        protected SoldierStateCtr m_StateCtr;
        protected INavAgent m_NavAgent;
        protected IAnimateController m_AnimCtr;
        protected ISoldierAI m_AI;
        protected ISoldierAttackPattern m_AttackPattern;
        
        //special for getting coin when killing enemy
        private StringBuilder coinRewardStringBuilder = new StringBuilder();
        /// <summary>
        /// Vertical offset above the view's origin where the coin popup is placed.
        /// </summary>
        private float soldierHeight = 0.8f;

        public SoldierControllerBase(SoldierType type,SoldierCampType campType,SoldierViewBase view,INavAgent navAgent
            ,IAnimateController animateController
            ,ISoldierAI soldierAI
            ,ISoldierAttackPattern attackPattern
            )
        {
            //是敌人或者我们，阵营的状态
            m_SoldierType = type;
            m_SoldierCampType = campType;
            
            
            //初始化|传入View必须实现IAttackableObj
            m_View = view;
            m_View.Init();
            // The view keeps this controller as its attackable object.
            m_View.SetSelfIAttackableObj(this);
            
            //依阵营不同从不同DataMgr构建模型
            ISoldierDataWrapper dataWrapper = null;
            // 初始化模型
            if (campType == SoldierCampType.Enemies)
            {
                // Enemies read from the enemy data manager; every other camp reads from ours.
                dataWrapper = EnemySoldierDataMgr.S.GetEnemySoldierDataWrapper(type);
            }
            else
            {
                dataWrapper = OurSoldierDataMgr.S.GetOurSoldierDataWrapper(type);
            }

            if (type == SoldierType.GiantMan)
            {
                // GiantMan uses its own model subclass; every other type uses the plain model.
                m_Model = new GiantManSoldierModel(dataWrapper);
            }
            else
            {
                m_Model = new SoldierModel(dataWrapper);
            }

            //玩家武器装备
            // 刷新武器
            if ((m_SoldierType != SoldierType.GiantMan)
                  &&(!EnemyCampMgr.S.IsRoadBlockSoldier(m_SoldierType)))
            {
                // GiantMan and road-block types skip this, so the weapons hidden by View.Init stay
                // hidden.
                m_View.ChangeWeaponByWeaponType(dataWrapper.GetWeaponType());
            }
            

            //初始化 状态控制器
            m_StateCtr = new SoldierStateCtr(this);
            // The state machine only exists after Init, so SetStateById must not be called before
            // this line.
            m_StateCtr.Init();
            
            //状态组合器的依赖注入
            m_NavAgent = navAgent;
            m_AnimCtr = animateController;
            // The AI and attack pattern are stored here but get this controller through their own
            // Init, which the factory calls after construction.
            m_AI = soldierAI;
            m_AttackPattern = attackPattern;

            Init();
        }
        public SoldierModel GetModel()
        {
            return m_Model;
        }
        public SoldierViewBase GetView()
        {
            return m_View;
        }
        public INavAgent GetNavAgent()
        {
            return m_NavAgent;
        }
        public IAnimateController GetAnimCtr()
        {
            return m_AnimCtr;
        }
        
        
        public SoldierCampType GetSoldierCampType()
        {
            return m_SoldierCampType;
        }
        public SoldierCampType OppositionCampType()
        {
            // Only Ours maps to Enemies; every other camp value maps to Ours.
            if (m_SoldierCampType == SoldierCampType.Ours)
            {
                return SoldierCampType.Enemies;
            }
            return SoldierCampType.Ours;
        }
        
        public ISoldierAI GetSoldierAI()
        {
            return m_AI;
        }

        public void StartMove(Vector3 pos, Action callback)
        {
            m_StateCtr.SetStateById(SoldierStateId.Move);
            m_NavAgent.SetMoveSpeed(GetModel().GetMoveSpeed());
            // NavAgent3D fires this callback from its Update on arrival; it switches to Idle first
            // and then calls the caller's callback if one was given.
            m_NavAgent.SetDestination(pos, () =>
            {
                m_StateCtr.SetStateById(SoldierStateId.Idle);
                callback?.Invoke();
            });
        }

        public void StopMove()
        {
            m_NavAgent.Stop();
        }

        public virtual void StartAttack()
        {
            m_AttackPattern.ApplyAttack();
        }

        public void OnAttacked(SoldierType st,double damage)
        {
            
            // Checking HP first means hits on a soldier already at zero neither lower HP further
            // nor run death a second time.
            if(m_Model.GetCurrentHP()>0)//去除死前多次掉死人血情况
            {
                m_Model.RefreshHp(damage);
                
                // Only bosses refresh the HP bar here; road blocks record their HP without a UI
                // update.
                if(EnemyCampMgr.S.IsBossSoldierType(m_SoldierType))
                {
                    m_View.UpdateHPProgress(m_Model.GetHPProgress());
                    GameDataMgr.S.GetGameData().UpdateBossHp(GetView().GetInstanceID(),GetModel().GetCurrentHP());
                }else if(EnemyCampMgr.S.IsRoadBlockSoldier(m_SoldierType))
                {
                    GameDataMgr.S.GetGameData().UpdateRoadBlockHp(GetView().GetInstanceID(),GetModel().GetCurrentHP());
                }

                // Death runs on the hit that takes HP to zero or below.
                if(m_Model.GetCurrentHP()<=0)
                {
                    SoldierDie(st);
                }
            }
        
        }

        public void ModifyHp(double hp)
        {
            // Unlike OnAttacked, this always refreshes the HP bar and never checks for death.
            m_Model.ModifyHP(hp);
            m_View.UpdateHPProgress(m_Model.GetHPProgress());
        }

        /// <summary>
        /// Moves the view to the given position.
        /// </summary>
        public void SetPosition(Vector3 pos)
        {
            m_View.transform.position = pos;
        }
        
        private void SoldierDie(SoldierType st)
        {
            AudioMgr.S.PlaySound("Sound_SoldierDead");

            // GiantMan's effect is raised 1.3 units above its feet.
            Vector3 deadPos = m_View.transform.position;
            if(m_SoldierType == SoldierType.GiantMan)
                deadPos += new Vector3(0,1.3f,0);
            
            if(EnemyCampMgr.S.IsBossSoldierType(m_SoldierType) 
               || EnemyCampMgr.S.IsRoadBlockSoldier(m_SoldierType)
               || m_SoldierType == SoldierType.GiantMan
              )
            {
                // Boss, road-block and GiantMan deaths use the DontReturn spawn; all other types
                // use the regular killed effect.
                EffectMgr.S.SpawnSoldierKillEffectDontReturn(
                    m_SoldierType,
                    m_SoldierCampType,
                    deadPos);
            }
            else
            {
                EffectMgr.S.SpawnSoldierKilledEffect(
                    m_SoldierType,
                    m_SoldierCampType,
                    deadPos);
            }

            // Only enemy deaths pay coins and show the popup.
            if(m_SoldierCampType == SoldierCampType.Enemies)
            {
                GameDataMgr.S.GetPlayerInfoData().AddCoinNum(m_Model.Data.GetKillReward());
                ShowGetCoinEffect();
            }
            
            // Die comes last; its Enter stops movement and hands the soldier to SoldierMgr for
            // recycling.
            GetSoldierStateCtr().SetStateById(SoldierStateId.Die);
        }

        private void ShowGetCoinEffect()
        {
            //生成屏幕效果
            Vector3 worldPos = GetView().transform.position + new Vector3(0, soldierHeight, 0);
            // Projects a point above the soldier's head from the main camera into the UI camera's
            // space.
            Vector3 pos = GameExtensions.ScenePosition2UIPosition(
                Camera.main,UIMgr.S.uiRoot.uiCamera,worldPos);
            
            coinRewardStringBuilder.Clear();
            coinRewardStringBuilder.Append("+");
            // The popup text is "+" followed by the minified reward.
            coinRewardStringBuilder.Append(StringHelper.MinifyFormat(m_Model.Data.GetKillReward()));
            FloatMessage1.S.ShowMsg(coinRewardStringBuilder.ToString(), pos, 50f);
        }

        public SoldierStateCtr GetSoldierStateCtr()
        {
            return m_StateCtr;
        }

        public Vector3 GetPosition()
        {
            return GetView().transform.position;
        }
        

        public float GetBodySize()
        {
            return GetModel().Data.GetBodySize();
        }
        
        #region Interface

        /// <summary>
        /// Called at the end of the constructor.
        /// </summary>
        public void Init()
        {
            //Empty
        }

        public void Release()
        {
           //Empty
        }

        public void Reset()
        {
            //Empty
        }

        /// <summary>
        /// The state runs before the AI refreshes targets and states, and the nav agent's arrival
        /// check runs last.
        /// </summary>
        public void Update()
        {
            m_StateCtr.Update();
            m_AI.Update();
            m_NavAgent.Update();
        }
        #endregion
    }
}
