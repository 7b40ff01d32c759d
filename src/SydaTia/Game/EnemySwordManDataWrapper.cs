/*
 * Enemy sword man data; adds nothing to EnemySoldierDataWrapper's stats.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class EnemySwordManDataWrapper : EnemySoldierDataWrapper
    {
        public EnemySwordManDataWrapper(SoldierType type) : base(type)
        {

        }
    }
}
