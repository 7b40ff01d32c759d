/*
 * After the base skin change, enemy skins always get the shared enemy material, whatever skinType
 * says. Without a skin renderer or that material, nothing is replaced.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class EnemySoldierView : SoldierViewBase
    {
        public override void ChangeSoldierSkin(SkinSoldierType skinType)
        {
            base.ChangeSoldierSkin(skinType);
            if (m_Skin != null)
            {
                Material mat = BlackBox.EnemyNormalMat;
                if (mat==null)
                {
                    return;
                }
                m_Skin.sharedMaterial = mat;
            }

        }
    }
}
