/*
 * Default target strategy: finds no target and reports minDis 50; subclasses override FindTarget.
 */
using UnityEngine;
namespace SydaTia.Game
{
    public class FindTargetStrategyBase :IFindTargetStrategy
    {
        public virtual IAttackableObj FindTarget(Vector3 pos,SoldierCampType campType, float checkRadiu, float atkRadiu, out float minDis)
        {
            minDis = 50.0f;
            return null;
        }
    }
}
