/*
 * Picks an attack target by physics overlap. It gathers colliders on the searched camp's layer
 * within the check radius, then scans them for one close enough to attack. The squared distance to
 * the chosen collider is reported through minDis. The result is not always the nearest collider,
 * because the scan stops at the first one inside the attack radius.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class DistancePriorStrategy : FindTargetStrategyBase
    {
        public override IAttackableObj FindTarget(Vector3 pos, SoldierCampType campType, float checkRadiu,float atkRadiu,out float minDis)
        {
            // NameToLayer returns a layer index, so the mask is built with 1 << index. campType is
            // the camp searched (the caller passes its opposite camp).
            LayerMask targetCampLayerMask = (LayerMask)LayerMask.NameToLayer("Enemy");
            if (campType == SoldierCampType.Ours)
            {
                targetCampLayerMask = (LayerMask)LayerMask.NameToLayer("Our");
            }
            Collider[] targetsArray = Physics.OverlapSphere(pos, checkRadiu,1<<targetCampLayerMask);
            // With no collider in range it returns null and reports 20 as minDis.
            if (targetsArray.Length == 0)
            {
                minDis = 20.0f;
                return null;
            }

            Collider curTarget = targetsArray[0];
            float curMinDis = Vector3.SqrMagnitude(pos - targetsArray[0].transform.position);
            // Distances stay squared, so the attack radius is squared too: atkRadiu 1.5 gives a
            // threshold of 2.25. If the first collider already lies inside it, the scan is skipped
            // and that collider is used.
            if (curMinDis > atkRadiu * atkRadiu)
            {
                float sduareDis = 0;
                for (int i = 1; i < targetsArray.Length; i++)
                {
                    sduareDis = Vector3.SqrMagnitude(pos - targetsArray[i].transform.position);
                    if (sduareDis < curMinDis)
                    {
                        curMinDis = sduareDis;
                        curTarget = targetsArray[i];
                        if (curMinDis < atkRadiu*atkRadiu)
                        {
                            break;
                        }
                    }
                }
            }
     
            minDis = curMinDis;
            return curTarget.GetComponent<SoldierViewBase>().GetSelfIAttackableObj();

        }
    }
}
