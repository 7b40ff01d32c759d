/*
 * Plain value struct of a soldier's stats; hp, costs and rewards use double.
 */
namespace SydaTia.Game
{
    public struct SoldierProperty
    {
        public float atkRange;
        public double hp;
        public float moveSpeed;
        public float rushSpeed;
        public double upgradeCost;
        public double killReward;
    }
}
