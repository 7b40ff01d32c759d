/*
 * Ranged soldier AI; adds nothing to SoldierAIBase's behavior.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class RemoteAtkSoldierAI : SoldierAIBase
    {

        public RemoteAtkSoldierAI()
        { 
        }
    }
}
