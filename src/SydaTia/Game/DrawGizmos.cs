/*
 * Draws editor gizmos around every enemy and every player soldier listed by SoldierMgr. Each gets
 * a green wire sphere of radius 2.5 and a red one whose radius is its attack range plus its body
 * size. A small blue sphere marks the camp's soldier spawn point. Unity calls OnDrawGizmos only in
 * the editor, so none of this draws in a build.
 */
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class DrawGizmos : MonoBehaviour
    {
        void Start()
        {

        }

        void OnDrawGizmos()
        {
            Gizmos.color = Color.red;
            // The singleton and list checks let gizmos draw before SoldierMgr is set up; null
            // entries and soldiers without a view are skipped.
            if (TSingleton<SoldierMgr>.S != null && TSingleton<SoldierMgr>.S.AllEnemySoldiers != null)
            {
                for (int index = 0; index < TSingleton<SoldierMgr>.S.AllEnemySoldiers.Count; index++)
                {
                    ISoldierController soldier = TSingleton<SoldierMgr>.S.AllEnemySoldiers[index];
                    if (soldier != null && soldier.GetView() != null)
                    {
                        Gizmos.color = Color.green;
                        Gizmos.DrawWireSphere(soldier.GetView().transform.position, 2.5f);
                        Gizmos.color = Color.red;
                        // Example: an attack range of 1.5 and a body size of 0.5 give a red sphere
                        // of radius 2.0.
                        Gizmos.DrawWireSphere(soldier.GetView().transform.position, soldier.GetModel().Data.GetAtkRange() + soldier.GetBodySize());
                    }
                }
            }
            Gizmos.color = Color.blue;
            // Unlike the soldier lists, this has no null check, so OurCampMgr.S must be available
            // whenever gizmos draw.
            Gizmos.DrawSphere(TSingleton<OurCampMgr>.S.SoldierSpawnPos, 0.1f);

            if (TSingleton<SoldierMgr>.S != null && TSingleton<SoldierMgr>.S.AllOurSoldiers != null)
            {
                for (int index = 0; index < TSingleton<SoldierMgr>.S.AllOurSoldiers.Count; index++)
                {
                    ISoldierController soldier = TSingleton<SoldierMgr>.S.AllOurSoldiers[index];
                    if (soldier != null && soldier.GetView() != null)
                    {
                        Gizmos.color = Color.green;
                        Gizmos.DrawWireSphere(soldier.GetView().transform.position, 2.5f);
                        Gizmos.color = Color.red;
                        Gizmos.DrawWireSphere(soldier.GetView().transform.position, soldier.GetModel().Data.GetAtkRange() + soldier.GetBodySize());
                    }
                }
            }
        }

    }
}
