/*
 * Damageable target exposing its position and body size.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public interface IAttackableObj
    {
        void OnAttacked(SoldierType st, double damage);

        Vector3 GetPosition();

        float GetBodySize();
    }
}
