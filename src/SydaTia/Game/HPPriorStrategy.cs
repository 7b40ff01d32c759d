/*
 * Target strategy that ignores its inputs and always returns no target with minDis 20.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class HPPriorStrategy : FindTargetStrategyBase
    {
        public override IAttackableObj FindTarget(Vector3 pos, SoldierCampType campType, float checkRadiu, float atkRadiu, out float minDis)
        {
            minDis = 20.0f;

            return null;
        }
    }
}
