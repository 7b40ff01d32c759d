/*
 * Attack behavior bound to a soldier controller, then applied via ApplyAttack.
 */
namespace SydaTia.Game
{
    public interface ISoldierAttackPattern
    {
        void Init(ISoldierController ctr);
        void ApplyAttack();
    }
}
