/*
 * Gives each listed road block renderer the shared road block material loaded from Resources. This
 * happens once at Start, before the base Start, and again whenever ChangeNeedDynamicBatchObjMat is
 * called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SydaTia.Game
{
    public class RoadBlockSoldierView : SoldierViewBase
    {
        [SerializeField]
        private List<MeshRenderer> needDynamicBatchObjList = new List<MeshRenderer>();

        protected override IEnumerator Start()
        {
            ChangeNeedDynamicBatchObjMat();
            return base.Start();
        }

        public override void ChangeNeedDynamicBatchObjMat()
        {
            base.ChangeNeedDynamicBatchObjMat();
            if (needDynamicBatchObjList!=null && needDynamicBatchObjList.Count>0)
            {
                // The material is loaded on each call; a failed load or a non-material asset
                // leaves the renderers as they were.
                Material mat = Resources.Load(Define.MAT_ROAD_BLOCK_PATH) as Material;
                if (mat!=null)
                {
                    for (int i = 0; i < needDynamicBatchObjList.Count; i++)
                    {
                        needDynamicBatchObjList[i].sharedMaterial = mat;
                    }
                }
            }
        }
    }
}
