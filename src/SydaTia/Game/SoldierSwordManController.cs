/*
 * Sword man controller that passes every constructor argument straight to SoldierControllerBase
 * and adds no behavior of its own.
 */
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class SoldierSwordManController : SoldierControllerBase
    {
        public SoldierSwordManController(SoldierType type, SoldierCampType campType, SoldierViewBase view, INavAgent navAgent, IAnimateController animateController,
                    ISoldierAI ai, ISoldierAttackPattern attackPattern)
                    : base(type,campType, view, navAgent, animateController, ai, attackPattern)
        {

        }
    }
}
