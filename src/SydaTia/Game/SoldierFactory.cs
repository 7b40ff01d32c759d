/*
 * Two factories build a soldier from its parts. CreateSoldier stores the view in m_View first,
 * because CreateNavAgent and CreateAnimateController read from it. It then passes the parts to the
 * controller's constructor. The AI and attack pattern get their Init with the controller
 * afterward, because the controller only exists once constructed. The default factory picks the AI
 * by camp and type. The road-block factory gives a stationary agent, a non-animated controller and
 * no target-finding strategy.
 */
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class SoldierDefaultFactory : ISoldierFactory
    {
        //Customer View
        private SoldierViewBase m_View;
        public ISoldierController CreateSoldier(SoldierType type,SoldierCampType campType, SoldierViewBase view, SkinSoldierType skinType)
        {
            m_View = view;
            // Only the default factory applies the skin.
            m_View.ChangeSoldierSkin(skinType);
            INavAgent na = CreateNavAgent(campType);
            IAnimateController ac = CreateAnimateController();
            ISoldierAI ai = CreateAI(type,campType);
            ISoldierAttackPattern ap = CreateAttackPattern(type);
            ISoldierController controller = new SoldierControllerBase(type,campType, view, na, ac, ai, ap);
            // Every type gets DistancePriorStrategy.
            IFindTargetStrategy ft = CreateFindTargetStrategy(type);
            ai.Init(controller,ft);
            ap.Init(controller);
            return controller;
        }

        public IAnimateController CreateAnimateController()
        {
            return new AnimController3D(m_View.Animator);
        }

        public INavAgent CreateNavAgent(SoldierCampType campType)
        {
            return new NavAgent3D(m_View.NavMeshAgent, campType,m_View);
        }

        public ISoldierAI CreateAI(SoldierType type,SoldierCampType campType)
        {
            // Ours picks GiantManAtkSoldierAI for GiantMan and OurAtkSoldierAI otherwise. Enemies
            // picks RoadBlockEnemyAtkSoldierAI for road blocks and EnemyAtkSoldierAI otherwise.
            // Any other camp gets MeleeAtkSoldierAI.
            switch (campType)
            {
                case SoldierCampType.Ours:
                    if(type == SoldierType.GiantMan)
                        return new GiantManAtkSoldierAI();
                    return new OurAtkSoldierAI();
                case SoldierCampType.Enemies:
                    if(EnemyCampMgr.S.IsRoadBlockSoldier(type))
                        return new RoadBlockEnemyAtkSoldierAI();
                    return new EnemyAtkSoldierAI();
                default:
                    return new MeleeAtkSoldierAI();
            }

        }

        public IFindTargetStrategy CreateFindTargetStrategy(SoldierType type)//点加优先策略
        {
            return new DistancePriorStrategy();
        }

        public ISoldierAttackPattern CreateAttackPattern(SoldierType type)
        {
            // Every type gets the single-target melee pattern.
            return new SingleTargetMeleeAttackPattern();
        }
    }
    
    public class RoadBlockSoldierFactory : ISoldierFactory
    {
        //Customer View
        private SoldierViewBase m_View;
        public ISoldierController CreateSoldier(SoldierType type,SoldierCampType campType, SoldierViewBase view, SkinSoldierType skinType)
        {
            m_View = view;

            INavAgent na = CreateNavAgent(campType);
            IAnimateController ac = CreateAnimateController();
            ISoldierAI ai = CreateAI(type,campType);
            ISoldierAttackPattern ap = CreateAttackPattern(type);
            ISoldierController controller = new SoldierControllerBase(type,campType, view, na, ac, ai, ap);
            IFindTargetStrategy ft = CreateFindTargetStrategy(type);
            ai.Init(controller,ft);
            ap.Init(controller);
            return controller;
        }

        public ISoldierAI CreateAI(SoldierType type,SoldierCampType campType)
        {
            // Returns the road-block AI whatever the type and camp.
            return new RoadBlockEnemyAtkSoldierAI();
        }

        public IAnimateController CreateAnimateController()
        {
            return new AnimControlle3D_NotAni();
        }

        public ISoldierAttackPattern CreateAttackPattern(SoldierType type)
        {
            return new SingleTargetMeleeAttackPattern();
        }

        public IFindTargetStrategy CreateFindTargetStrategy(SoldierType type)
        {
            // A null strategy makes RefreshAttackTarget return early every time.
            return null;
        }

        public INavAgent CreateNavAgent(SoldierCampType campType)
        {
            // This agent ignores every movement call, so road blocks stay where they were placed.
            return new NavAgent3D_CantMove();
        }
    }

    
}
