/*
 * Finds a target for a camp near a position, also outputting minDis.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public interface IFindTargetStrategy 
    {
        IAttackableObj FindTarget(Vector3 pos, SoldierCampType campType, float checkRadiu, float atkRadiu, out float minDis);
    }
}
