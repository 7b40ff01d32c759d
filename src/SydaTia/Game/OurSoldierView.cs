/*
 * Our soldier view adds a helmet that can be shown with the shared helmet material or hidden. It
 * also maps our two skin types to their materials.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SydaTia.Game
{
    public class OurSoldierView : SoldierViewBase
    {
        [SerializeField] protected GameObject m_HelmetObj;
        protected MeshRenderer m_HelmetMeshRender;


        protected override IEnumerator Start()
        {
            // The helmet renderer is cached before the base Start runs, and the base Start's
            // enumerator is returned unchanged.
            if (m_HelmetObj != null)
            {
                m_HelmetMeshRender = m_HelmetObj.GetComponent<MeshRenderer>();
            }
            return base.Start();
        }

        public override void ShowHelmet()
        {
            base.ShowHelmet();

            if (m_HelmetObj != null)
            {
                if (m_HelmetMeshRender!=null)
                {
                    // The material is set only when a renderer was cached in Start, so ShowHelmet
                    // before Start only activates the helmet.
                    m_HelmetMeshRender.sharedMaterial = BlackBox.HelmetMat;
                }          

                m_HelmetObj.SetActive(true);
            }
        }

        public override void HiddenHelmet()
        {
            base.HiddenHelmet();

            if (m_HelmetObj != null)
            {
                m_HelmetObj.SetActive(false);
            }
        }

        public override void ChangeSoldierSkin(SkinSoldierType skinType)
        {
            base.ChangeSoldierSkin(skinType);
            if (m_Skin != null)
            {
                Material mat = null;
                switch (skinType)
                {
                    case SkinSoldierType.OurNormal:
                        {
                            mat = BlackBox.OurNormalMat;
                        }
                        break;
                    case SkinSoldierType.OurReinforcement:
                        {
                            mat = BlackBox.ReinforcementsMat;
                        }
                        break;
                }
                // Skin types other than OurNormal and OurReinforcement, or a missing material,
                // leave the current material in place.
                if (mat == null)
                {
                    return;
                }
                m_Skin.sharedMaterial = mat;
            }
        }
    }
}
