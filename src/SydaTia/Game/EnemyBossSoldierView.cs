/*
 * Adds an optional boss health bar. Init fills it to 1.0, and each HP progress update is passed to
 * it after the base view handles it.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class EnemyBossSoldierView : SoldierViewBase
    {
        [SerializeField] private BloodController bloodController;

        public override void Init()
        {
            base.Init();

            if (bloodController != null)
            {
                bloodController.UpdateHPSlider(1.0);
            }
        }

        public override void UpdateHPProgress(double progress)
        {
            base.UpdateHPProgress(progress);

            if (bloodController!=null)
            {
                bloodController.UpdateHPSlider(progress);
            }
           
        }
    }
}
