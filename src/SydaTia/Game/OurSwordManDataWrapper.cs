using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Changes no stats beyond the base refresh.
    /// </summary>
    public class OurSwordManDataWrapper : OurSoldierDataWrapper
    {
        public OurSwordManDataWrapper(SoldierType type) : base(type)
        {

        }

        public override void Refresh()
        {
            base.Refresh();
        }
    }
}
