/*
 * Giant man view; adds nothing to SoldierViewBase.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class GiantManSoldierView : SoldierViewBase
    {  
    }
}
