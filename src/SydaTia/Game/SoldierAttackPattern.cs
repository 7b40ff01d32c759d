/*
 * Attack patterns are the strategies a controller runs from StartAttack, and Init must hand them
 * the owning controller before the first attack. Only the single-target melee pattern does any
 * work. It makes the attacker and its AI target damage each other, with each side's damage equal
 * to the other side's HP. The other patterns just call the empty base method.
 */
namespace SydaTia.Game
{
    public class SoldierAttackPatternBase : ISoldierAttackPattern
    {
        protected ISoldierController m_SoldierController;
        public virtual void ApplyAttack()
        {
            
        }
        
        public void Init(ISoldierController ctr)
        {
            m_SoldierController = ctr;
        }
        
    }
    
    public class SingleTargetMeleeAttackPattern : SoldierAttackPatternBase
    {
        public override void ApplyAttack()
        {
            base.ApplyAttack();

            //攻方血量
            double attackerBeforeHP = m_SoldierController.GetModel().GetCurrentHP();
            //被攻击方
            IAttackableObj attackableObj = m_SoldierController.GetSoldierAI().GetTargetAttackableObj();
            // The cast requires the target to be an ISoldierController; any other IAttackableObj
            // throws InvalidCastException here.
            ISoldierController targetController = (ISoldierController)attackableObj;
            //被攻方血量
            double atackedBeforeHp = targetController.GetModel().GetCurrentHP();
            
            //被攻击方扣血
            attackableObj.OnAttacked(
                m_SoldierController.GetModel().Data.GetSoldierType()
                ,attackerBeforeHP);

            // 攻击方扣血
            m_SoldierController.OnAttacked(
                    targetController.GetModel().Data.GetSoldierType(),
                    atackedBeforeHp
                );

        }
    }
    
    public class MultiTargetMeleeAttackPattern : SoldierAttackPatternBase
    {
        public override void ApplyAttack()
        {
            base.ApplyAttack();
           
        }
    }

    public class SingleTargetRemoteAttackPattern : SoldierAttackPatternBase
    {
        public override void ApplyAttack()
        {
            base.ApplyAttack();
     
        }
    }

    public class MultiTargetRemoteAttackPattern : SoldierAttackPatternBase
    {
        public override void ApplyAttack()
        {
            base.ApplyAttack();
           
        }
    }

}
