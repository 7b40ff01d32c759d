using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Reads star and level but changes no stats beyond the base refresh.
    /// </summary>
    public class OurSwordManDataWrapper : OurSoldierDataWrapper
    {
        public OurSwordManDataWrapper(SoldierType type) : base(type)
        {

        }

        public override void Refresh()
        {
            base.Refresh();

            int curStarLevel = m_SoldierItemData.GetStarLevel();
            int curLevel = m_SoldierItemData.GetLevel();
        }
    }
}
